/*
 * Top-level clan screen with three tab buttons (my clan, search, friends) and four tab
 * controllers. Init sets up each controller, subscribes to profile requests from chat, search and
 * friends, creates the tab buttons with the first one selected, and computes the first state. The
 * state follows the user's clan id: zero means not in a clan, nonzero means in a clan. The first
 * tab shows the clan creation options or the clan chat depending on that state, while the other
 * two tabs map directly to search and friends. Changes to the clan id and tab selections both end
 * in UpdateActiveTab, which shows one controller and hides the rest.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Social;
using CasualPoker.View.Clans.ClanChat;
using CasualPoker.View.Clans.ClanSearch;
using CasualPoker.View.Clans.Friends;
using CasualPoker.View.Clans.Options;
using CasualPoker.View.Clans.Profile;
using CasualPoker.View.Clans.Tabs;
using CasualPoker.View.Common.Tabs;
using CasualPoker.View.Windows.PlayerProfile;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanScreen : MonoBehaviour
    {
        [SerializeField] protected GameObject _allAvailableClansView;
        [SerializeField] protected ClanNotAvailableView _notAbailableClansView;
        [SerializeField] protected ClanOptionViewController _optionViewController;
        [SerializeField] protected ClanChatTabViewController _chatViewController;
        [SerializeField] protected ClanSearchTabViewController _searchViewController;
        [SerializeField] protected FriendsTabViewController _friendsViewController;

        [SerializeField] protected Transform _tabsParent;
        [SerializeField] protected TabButtonController _tabsPrefab;

        private ProfileParams _profileParams;
        /// <summary>
        /// Starts as undefined, so the first TryUpdateState always applies a state.
        /// </summary>
        private EState _state = EState.undefined;
        private TabButtonController _tabs;
        private ClanTabViewController[] _allTabs;

        /// <summary>
        /// Tab button indexes, in the order of the labels passed to the tab buttons in Init.
        /// </summary>
        private const int MAIN_INDEX = 0;
        private const int SEARCH_INDEX = 1;
        private const int FRIENDS_INDEX = 2;

        public void Init
        (
            ProfileParams pp,
            // Clan chat tab
            ClanChat.ClanChatParams ccp,
            // Clan settings tab
            IMoneyController mc,
            // Friends tab
            ISNManager snManager,
            RatingsController rc
        )
        {
            _profileParams = pp;
            // This subscription is removed in OnDestroy.
            _profileParams.user.ClanIdChanged += OnClanIdChanged;

            _notAbailableClansView.Init();

            // The options controller is set up for clan creation, using the creation price from
            // the clan settings.
            _optionViewController.InitAsCreation(_profileParams.dispatcher, _profileParams.errorHandler, mc, _profileParams.gameData.settings.clanSettings.createClanPrice, pp.gameData.leagues);

            _chatViewController.Init(ccp);
            _chatViewController.ShowClanProfileEvent += OnShowClanProfileEvent;
            _chatViewController.ShowPlayerProfileEvent += OnShowPlayerProfile;

            _searchViewController.Init(_profileParams.dispatcher, _profileParams.gameData.settings.clanSettings.clanMembersLimit, _profileParams.gameData.leagues);
            _searchViewController.ShowClanProfileEvent += OnShowClanProfileEvent;

            _friendsViewController.Init(snManager, rc, _profileParams.user.playerData.id);
            _friendsViewController.ShowPlayerProfileEvent += OnShowPlayerProfile;

            _tabs = GameObjectUtils.AddChildSimple(_tabsParent, _tabsPrefab, true, false);
            _tabs.TabSelectedEvent += OnTabSelectedEvent;
            _tabs.Init(new string[] {
                Locale.GetText("ET_CLAN_TAB_MY"),
                Locale.GetText("ET_CLAN_TAB_SEARCH"),
                Locale.GetText("ET_FRIENDS")
            }, MAIN_INDEX);

            // Built before TryUpdateState, which walks this array to show or hide every
            // controller.
            _allTabs = new ClanTabViewController[] { _optionViewController, _chatViewController, _searchViewController, _friendsViewController };

            TryUpdateState();
        }

        private void OnShowClanProfileEvent(int clanId)
        {
            ClanProfileWindowInfo.ShowAndClosePlayerProfile(clanId, _profileParams);
        }

        private void OnShowPlayerProfile(int playerId)
        {
            PlayerProfileWindowInfo.ShowPlayer(playerId, _profileParams);
        }

        private void OnDestroy()
        {
            // The null check covers a screen destroyed before Init ran.
            if (_profileParams != null)
            {
                _profileParams.user.ClanIdChanged -= OnClanIdChanged;
                _profileParams = null;
            }
        }

        private void OnClanIdChanged()
        {
            TryUpdateState();
        }

        private void OnTabSelectedEvent(int i)
        {
            UpdateActiveTab();
        }

        /// <summary>
        /// Does nothing when the state is unchanged, so a clan id change that keeps the same kind
        /// of state leaves the tabs alone. Entering InClan moves selection back to the first tab,
        /// so the chat shows at once even if another tab was open.
        /// </summary>
        private void TryUpdateState()
        {
            var curState = GetCurrentState();
            if (_state == curState)
            {
                return;
            }

            if (curState == EState.InClan)
            {
                _tabs.SelectTab(MAIN_INDEX);
            }

            _state = curState;

            // Both views are toggled from one state. GetCurrentState returns only NotInClan or
            // InClan, so the not-available view stays hidden.
            _allAvailableClansView.SetActive(_state != EState.NotAvailable);
            _notAbailableClansView.gameObject.SetActive(_state == EState.NotAvailable);

            UpdateActiveTab();
        }

        private void UpdateActiveTab()
        {
            var curTab = GetActiveTab();
            foreach (var tab in _allTabs)
            {
                if (tab == curTab)
                {
                    tab.Show();
                }
                else
                {
                    tab.Hide();
                }
            }
        }

        private EState GetCurrentState()
        {
            // A nonzero clan id means InClan. Any other value logs a warning and gives NotInClan.
            if (_profileParams.user.clanId != 0)
            {
                return EState.InClan;
            }

            Debug.LogWarning("TODO: v3. Do we need NotAvailable state?");
            return EState.NotInClan;
        }

        /// <summary>
        /// Returns null for the first tab while the state is undefined or NotAvailable, and for any
        /// unknown index. In that case UpdateActiveTab hides every controller.
        /// </summary>
        private ClanTabViewController GetActiveTab()
        {
            if (_tabs.curIndex == MAIN_INDEX)
            {
                if (_state == EState.NotInClan)
                {
                    return _optionViewController;
                }
                if (_state == EState.InClan)
                {
                    return _chatViewController;
                }
            }
            if (_tabs.curIndex == SEARCH_INDEX)
            {
                return _searchViewController;
            }
            if (_tabs.curIndex == FRIENDS_INDEX)
            {
                return _friendsViewController;
            }
            return null;
        }

        private enum EState
        {
            undefined = 0,
            NotAvailable = 1,
            NotInClan = 2,
            InClan = 3
        }
    }
}
