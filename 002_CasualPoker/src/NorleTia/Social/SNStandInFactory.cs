using System;
using System.Collections.Generic;

namespace NorleTia.Social
{
    /// <summary>
    /// Stand-in for a social network's SDK (Facebook, VK): no network is reached. Init succeeds;
    /// sign-in is refused (an empty token) unless a test sets grantedToken; friend lists are empty
    /// and an invite reaches nobody. Every command answers at once.
    /// </summary>
    public class SNStandInFactory : ISNBaseFactory
    {
        /// <summary>
        /// The token a sign-in hands out; null or empty refuses sign-in.
        /// </summary>
        public string grantedToken;

        /// <summary>
        /// The user a granted sign-in describes.
        /// </summary>
        public SNUserData grantedUser;

        public bool initialized { get; private set; }

        /// <summary>
        /// The token of the current session; null when signed out.
        /// </summary>
        public string sessionToken { get; private set; }

        public SNBaseCommand GetInit(Action<bool> onComplete, string[] neededPermissions)
        {
            return new SNStandInCommand(() =>
            {
                initialized = true;
                onComplete.Fire(true);
            });
        }

        public SNBaseCommand GetLogin(Action<string> onComplete, string[] neededPermissions)
        {
            return new SNStandInCommand(() =>
            {
                sessionToken = string.IsNullOrEmpty(grantedToken) ? null : grantedToken;
                onComplete.Fire(sessionToken ?? string.Empty);
            });
        }

        public SNBaseCommand GetLogout(Action onComplete)
        {
            return new SNStandInCommand(() =>
            {
                sessionToken = null;
                onComplete.Fire();
            });
        }

        public SNBaseCommand GetUserInfo(Action<SNUserData> onComplete)
        {
            return new SNStandInCommand(() => onComplete.Fire(sessionToken != null ? grantedUser : null));
        }

        public SNBaseCommand GetFriendsData(Action<IList<SNFriendData>> onComplete)
        {
            return new SNStandInCommand(() => onComplete.Fire(new SNFriendData[0]));
        }

        public SNBaseCommand GetFriendsToInvite(Action<IList<SNInviteFriend>> onComplete)
        {
            return new SNStandInCommand(() => onComplete.Fire(new SNInviteFriend[0]));
        }

        public SNBaseCommand GetInvite(SNInviteParams inviteParams, Action<IList<string>> onInvited)
        {
            return new SNStandInCommand(() => onInvited.Fire(new string[0]));
        }

        /// <summary>
        /// Completes as soon as it runs, handing its answer over on completion.
        /// </summary>
        private class SNStandInCommand : SNBaseCommand
        {
            private readonly Action _answer;

            public SNStandInCommand(Action answer)
            {
                _answer = answer;
            }

            public override void Run()
            {
                CallComplete();
            }

            protected override void OnComplete()
            {
                _answer();
            }
        }
    }
}
