using System;
using System.Collections.Generic;

namespace NorleTia.Social
{
    /// <summary>
    /// One social network: init, sign-in, the signed-in user and friends.
    /// </summary>
    public interface ISocialNetwork
    {
        /// <summary>
        /// The session may have changed (signed in or signed out).
        /// </summary>
        event Action OnStateChange;

        bool isSessionValid { get; }
        string accessToken { get; }
        SNFriendsController friendsController { get; }

        void Init(Action<bool> onComplete);

        /// <summary>
        /// onComplete gets the access token, empty when sign-in was not granted.
        /// </summary>
        void Login(Action<string> onComplete);

        void Logout(Action onComplete);

        /// <summary>
        /// onComplete gets the signed-in user, or null.
        /// </summary>
        void LoadUserData(Action<SNUserData> onComplete);

        void GetFriendsData(Action<IList<SNFriendData>> onComplete);

        /// <summary>
        /// Drops every request still running and the friends loaded.
        /// </summary>
        /// <summary>
        /// Drops every request still running and the friends loaded; the session stays.
        /// </summary>
        void Reset();
    }
}
