using System;
using System.Collections.Generic;

namespace NorleTia.Social
{
    /// <summary>
    /// Makes the commands of one social network. Each command hands its result to the given
    /// callback when it completes.
    /// </summary>
    public interface ISNBaseFactory
    {
        /// <summary>
        /// onComplete gets whether the network is ready for use.
        /// </summary>
        SNBaseCommand GetInit(Action<bool> onComplete, string[] neededPermissions);

        /// <summary>
        /// onComplete gets the access token, empty when sign-in was not granted.
        /// </summary>
        SNBaseCommand GetLogin(Action<string> onComplete, string[] neededPermissions);

        SNBaseCommand GetLogout(Action onComplete);

        /// <summary>
        /// onComplete gets the signed-in user, or null.
        /// </summary>
        SNBaseCommand GetUserInfo(Action<SNUserData> onComplete);

        /// <summary>
        /// Friends who already play.
        /// </summary>
        SNBaseCommand GetFriendsData(Action<IList<SNFriendData>> onComplete);

        /// <summary>
        /// Friends who don't play yet and can be invited.
        /// </summary>
        SNBaseCommand GetFriendsToInvite(Action<IList<SNInviteFriend>> onComplete);

        /// <summary>
        /// onInvited gets the invite tokens of the friends actually invited.
        /// </summary>
        SNBaseCommand GetInvite(SNInviteParams inviteParams, Action<IList<string>> onInvited);
    }
}
