/*
 * Wraps FriendsTabView for the tab system. Init takes the view from the base Init, initializes it
 * and relays its profile requests outward; Show activates the view after the base has shown it.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Social;
using CasualPoker.View.Clans.Tabs;

namespace CasualPoker.View.Clans.Friends
{
    public class FriendsTabViewController : ClanTabViewController
    {
        #region PRIVATE FIELDS

        private FriendsTabView _friendsTabView;

        #endregion

        #region EVENTS

        public event System.Action<int> ShowPlayerProfileEvent;

        #endregion

        #region PUBLIC METHODS

        public void Init(ISNManager snManager, RatingsController rc, int userId)
        {
            _friendsTabView = Init() as FriendsTabView;
            _friendsTabView.Init(snManager, rc, userId);
            _friendsTabView.ShowPlayerProfileEvent += OnShowPlayerProfileEvent;
        }

        public override void Show()
        {
            base.Show();
            // Activate runs on every show, so the view re-checks login and friends each time the
            // tab opens.
            _friendsTabView.Activate();
        }

        #endregion

        #region PRIVATE METHODS

        private void OnShowPlayerProfileEvent(int playerId)
        {
            if (ShowPlayerProfileEvent != null)
            {
                ShowPlayerProfileEvent(playerId);
            }
        }

        #endregion
    }
}
