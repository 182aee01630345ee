using System;
using System.Collections.Generic;
using System.Linq;

namespace NorleTia.Social
{
    /// <summary>
    /// The friends of the signed-in user who can be invited, and the invites sent to them.
    /// </summary>
    public class SNFriendsController
    {
        private readonly SNBaseNetwork _network;
        private readonly ISNBaseFactory _factory;
        private List<SNInviteFriend> _inviteFriends;

        internal SNFriendsController(SNBaseNetwork network, ISNBaseFactory factory)
        {
            _network = network;
            _factory = factory;
        }

        /// <summary>
        /// Null until LoadAllFriends has answered.
        /// </summary>
        public IEnumerable<SNInviteFriend> allInviteFriends
        {
            get { return _inviteFriends; }
        }

        public void ResetFriends()
        {
            _inviteFriends = null;
        }

        /// <summary>
        /// Loads the friends who can be invited; onComplete runs once they are known (none if the
        /// request failed).
        /// </summary>
        public void LoadAllFriends(Action onComplete)
        {
            Action<IList<SNInviteFriend>> onFriends = friends =>
            {
                _inviteFriends = friends != null ? new List<SNInviteFriend>(friends) : new List<SNInviteFriend>();
                onComplete.Fire();
            };
            _network.Execute(_factory.GetFriendsToInvite(onFriends), () => onFriends(null));
        }

        /// <summary>
        /// Friends the network reports as invited are no longer offered for an invite.
        /// </summary>
        public void InviteFriends(string[] inviteIds, string title, string message)
        {
            Action<IList<string>> onInvited = invited =>
            {
                if (_inviteFriends != null && invited != null)
                {
                    _inviteFriends.RemoveAll(f => invited.Contains(f.inviteToken));
                }
            };
            _network.Execute(_factory.GetInvite(new SNInviteParams(inviteIds, title, message), onInvited), null);
        }
    }
}
