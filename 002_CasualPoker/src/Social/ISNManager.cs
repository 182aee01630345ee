/*
 * Social network integration: SNNames selects the network, and SNManagerStates tracks progress
 * from not initialized through initializing, authorizing and conflict resolving to authorized.
 * StateChanged signals each state change. Friend data comes back through an onComplete callback as
 * invitable and installed sequences. ISNManagerHolder exposes the current manager and raises
 * ManagerChanged when it is replaced.
 */
using System;
using NorleTia.Social;
using CasualPoker.Model;

namespace CasualPoker.Social
{
    public enum SNManagerStates
    {
        NotInitialized = 0,
        Initializing = 1,
        Initialized = 2,
        Authorizing = 3,
        ConflictResolving = 4,
        Authorized = 5
    }

    public enum SNNames
    {
        undefined = 0,
        fb = 1,
        vk = 2
    }

    public struct SNManagerFriendsData
    {
        public System.Collections.Generic.IEnumerable<SNInviteFriend> invitables;
        public System.Collections.Generic.IEnumerable<SNFriendData> installed;
    }

    public interface ISNManager
    {
        SNNames name { get; }
        SNManagerStates state { get; }

        ISocialNetwork network { get; }
        SNUserData userData { get; }

        void Init();
        void Login();
        void Logout();

        void GetFriendsData(Action<SNManagerFriendsData> onComplete);
        void InviteFriends(string[] inviteIds, string title, string message);


        event Action StateChanged;
    }

    public interface ISNManagerHolder
    {
        ISNManager snManager { get; }

        event Action ManagerChanged;
    }
}
