/*
 * Full-screen window that lists invitable friends taken from its FriendsInviteInfo. The list's
 * Selected event is subscribed once in Init. onShow stores the info, calls TryInit on the list and
 * shows the friends. Choosing a friend passes them to the info's callback and closes the window.
 */
using NorleTia.Social;
using NorleTia.WinSystem;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Clans.Friends
{
    public class FriendsInviteWindow : PokerBaseWindow
    {
        [SerializeField] protected InviteListView _inviteListView;

        private FriendsInviteInfo _info;

        protected override EWindowType pokerWindowType { get { return EWindowType.FriendsInvite; } }
        public override bool isWholeScreenWindow { get { return true; } }

        protected override void Init()
        {
            base.Init();
            
            _inviteListView.Selected += OnSelected;
        }

        protected override void onShow(BaseWindowInfo info)
        {
            base.onShow(info);

            _info = info as FriendsInviteInfo;
            
            _inviteListView.TryInit();
            _inviteListView.Show(_info.invitables);
        }

        protected override void OnClearState()
        {
            base.OnClearState();
            
            // With the info cleared, a later selection only closes the window and reaches no
            // earlier callback.
            _info = null;
        }

        private void OnSelected(SNInviteFriend snInviteFriend)
        {
            if (_info != null)
            {
                _info.SendInvite(snInviteFriend);
            }
            // Closes whether or not an info was present.
            Close();
        }
    }
}
