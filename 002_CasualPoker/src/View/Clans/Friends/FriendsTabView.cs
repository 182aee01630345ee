/*
 * Shows a social-network friends tab: a login prompt until the network manager is authorized, then
 * an invite panel and a scrollable ratings list of friends who have the game. Init must run before
 * Activate. Activate either refreshes the view, requests ratings for friend ids already loaded, or
 * starts the authorize-then-fetch chain through OnManagerStateChanged and OnFriendsData. Friend
 * ids and invitables stay cached in fields, so later activations go straight to ratings. While the
 * tab is active, a tick timer and a UI event re-request ratings, and ClearState removes the
 * subscriptions made by Activate, Login and the ratings requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Ratings;
using CasualPoker.Social;
using CasualPoker.View.Clans.Tabs;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.Social;
using CasualPoker.View.Windows.Ratings;
using NorleTia;
using NorleTia.Social;
using NorleTia.WinSystem;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Clans.Friends
{
    public class FriendsTabView : ClanTabView
    {
        #region CONSTANTS

        private const string SOCIAL_INVITE = "ET_SOCIAL_INVITE";
        private const string NO_FRIENDS = "ET_NO_FRIENDS";

        /// <summary>
        /// Period handed to the shared tick timer that re-requests friends ratings, ignoring the
        /// cache, while the tab is active.
        /// </summary>
        private const float UPDATE_FRIENDS_PERIOD = 11f;

        #endregion

        #region PROTECTED FIELDS

        [SerializeField]
        protected GameObject loginContainer;

        [SerializeField]
        protected GameObject loginButton;

        [SerializeField]
        protected GameObject inviteContainer;

        [SerializeField]
        protected UILabel inviteLabel;

        [SerializeField]
        protected UILabel inviteFriendsCount;

        [SerializeField]
        protected UIScrollView _playersScrollView;

        [SerializeField]
        protected RatingPlayerView _playerRatingPrefab;

        [SerializeField]
        protected UIGrid _playersGrid;

        #endregion

        #region PRIVATE FIELDS

        private ISNManager _manager;
        private RatingsController _ratingsController;

        /// <summary>
        /// Null until the first friends response; Activate uses that null to decide whether friends
        /// still need to be fetched.
        /// </summary>
        private string[] _installedFriendsIds;
        /// <summary>
        /// Friends who can be invited. While this is null the invite panel stays hidden, and the
        /// array shrinks as invites are sent.
        /// </summary>
        private SNInviteFriend[] _invitables;

        private AuthorizeWaiter _waiter;

        /// <summary>
        /// Progress of the login and friends fetch. Any value but Idle hides the login button and
        /// stops Activate from restarting the fetch.
        /// </summary>
        private State _state;

        #endregion

        #region EVENTS

        public event Action<int> ShowPlayerProfileEvent;

        #endregion

        #region PUBLIC METHODS

        public void Init(ISNManager snManager, RatingsController rc, int userId)
        {
            // Repeated Init calls are ignored, so the first manager, ratings controller and user
            // id stay in use.
            if (_manager != null)
            {
                return;
            }

            _manager = snManager;
            _ratingsController = rc;

            _waiter = new AuthorizeWaiter(snManager);

            _playerSlots = new List<RatingPlayerView>();

            _userId = userId;
        }

        public void Activate()
        {
            // There are three cases. If not authorized, only the login UI is refreshed. If
            // authorized with cached friend ids, they are shown and ratings are requested. If
            // authorized without ids, the fetch starts only when nothing is already pending.
            if (_manager.state != SNManagerStates.Authorized)
            {
                UpdateView();
            }
            else if (_installedFriendsIds != null)
            {
                UpdateView();
                RequestFriendsRatings();
            }
            else if (_state == State.Idle)
            {
                OnManagerStateChanged();
            }

            // Both subscriptions are paired with the removals in ClearState.
            UIGameEvents.NeedToUpdateFriendsStatus += OnNeedToUpdateFriendsStatus;
            Singleton<Timer>.instance.AddTickTimer(OnTimerUpdateFriendsStatus, UPDATE_FRIENDS_PERIOD);
        }

        #endregion

        #region PUBLIC METHODS

        public override void ClearState()
        {
            base.ClearState();

            UIGameEvents.NeedToUpdateFriendsStatus -= OnNeedToUpdateFriendsStatus;
            _waiter.Dispose();

            if (_manager != null)
            {
                _manager.StateChanged -= OnManagerStateChanged;
            }

            if (_ratingsController != null)
            {
                _ratingsController.OnDataReady -= ShowRatings;
            }

            Singleton<Timer>.instance.Remove(OnTimerUpdateFriendsStatus);
        }

        #endregion

        #region PRIVATE METHODS

        private void InviteSelectedHandler(SNInviteFriend inviteFriend)
        {
            // The invitee is dropped from _invitables by token, so the picker built from that
            // array no longer offers them. A one-token invite is then sent with a localized name
            // and message.
            _state = State.Idle;
            _invitables = _invitables.Where(f => f.inviteToken != inviteFriend.inviteToken).ToArray();
            UpdateView();
            _manager.InviteFriends(new[] {inviteFriend.inviteToken},
                Locale.GetText("ET_SN_INVITE_NAME"),
                Locale.GetText("ET_SN_INVITE_MESSAGE"));
        }

        #endregion

        #region UI CALLBACKS

        [UsedImplicitly]
        public void Login()
        {
            // Only an initialized manager can start a login; an already authorized one skips
            // straight to fetching friends.
            if (_manager.state == SNManagerStates.Initialized)
            {
                ShowWaitWindow();
                // Removing the handler before Login and adding it back afterwards keeps a single
                // subscription across repeated taps. State changes raised inside the Login call
                // itself do not reach the handler.
                _manager.StateChanged -= OnManagerStateChanged;
                _manager.Login();
                _manager.StateChanged += OnManagerStateChanged;
                UpdateView();
            }
            else if (_manager.state == SNManagerStates.Authorized)
            {
                OnManagerStateChanged();
            }
        }

        [UsedImplicitly]
        public void OpenInvite()
        {
            // For vk no picker is shown: an invite built from empty fields goes straight to
            // InviteSelectedHandler. For fb a window lists _invitables, and the chosen friend goes
            // to the same handler. Other network names do nothing.
            switch (_manager.name)
            {
                case SNNames.vk:
                {
                    InviteSelectedHandler(new SNInviteFriend(string.Empty, string.Empty, string.Empty));
                    break;
                }

                case SNNames.fb:
                {
                    var invitePopupInfo = new FriendsInviteInfo(_invitables, InviteSelectedHandler);
                    Singleton<WinManager>.instance.ShowWindow(invitePopupInfo);
                    break;
                }
            }
        }

        private void OnNeedToUpdateFriendsStatus()
        {
            OnTimerUpdateFriendsStatus();
        }

        private void OnTimerUpdateFriendsStatus()
        {
            // Skips while a wait window is up and while no installed friend ids are known.
            if (hasWaitWindow || _installedFriendsIds.IsNullOrEmpty())
            {
                return;
            }

            // Removing and then adding the handler leaves exactly one ShowRatings subscription,
            // however often this runs.
            _ratingsController.OnDataReady -= ShowRatings;
            _ratingsController.OnDataReady += ShowRatings;
            _ratingsController.RequestFriendsRatingsIgnoreCache(_installedFriendsIds);
        }

        #endregion

        #region SERVER RESPONSE CALLBACKS

        private void OnManagerStateChanged()
        {
            // Once authorized, the handler detaches itself and requests friends data. It reuses
            // the wait window if Login already opened one.
            if (_manager.state == SNManagerStates.Authorized)
            {
                _manager.StateChanged -= OnManagerStateChanged;
                _state = State.FriendsWaiting;
                if (!hasWaitWindow)
                {
                    ShowWaitWindow();
                }

                _manager.GetFriendsData(OnFriendsData);
            }
            else
            {
                // Relies on SNManagerStates ordering: every state from Authorizing upward counts as
                // still authorizing, and any lower state ends the attempt and drops the wait
                // window.
                _state = _manager.state >= SNManagerStates.Authorizing ? State.Authorizing : State.Idle;
                if (_state == State.Idle)
                {
                    Log.Warning("[FriendsTabView] login problem");
                    ClearWaitCallback();
                }
            }

            UpdateView();
        }

        private void OnFriendsData(SNManagerFriendsData data)
        {
            _state = State.Idle;

            // Missing lists are logged and replaced with empty ones, so the code below works on
            // non-null collections.
            if (data.installed == null)
            {
                Log.Error("[SocialRatingsContainer] Installed friends are null");
                data.installed = new List<SNFriendData>();
            }

            if (data.invitables == null)
            {
                Log.Error("[SocialRatingsContainer] Invitables friends are null");
                data.invitables = new List<SNInviteFriend>();
            }

            _invitables = data.invitables.ToArray();
            var installedFriendsIds = new List<string>();
            foreach (var friend in data.installed)
            {
                installedFriendsIds.Add(friend.id);
            }

            _installedFriendsIds = installedFriendsIds.ToArray();

            // Progress text is installed friends over all friends; for example, 3 installed and 5
            // invitables gives GetProgressString(3, 8).
            inviteFriendsCount.text = LocalizationHelper.GetProgressString(_installedFriendsIds.Length,
                _installedFriendsIds.Length + _invitables.Length);

            UpdateView();
            RequestFriendsRatings();
        }

        #endregion

        #region PRIVATE CLASSES

        /// <summary>
        /// Which step of the login and friends fetch is pending.
        /// </summary>
        private enum State
        {
            Idle,
            Authorizing,
            FriendsWaiting
        }

        #endregion

        #region Rating ==================================
        /// <summary>
        /// Rating rows created so far; they are reused in place when the next result has the same
        /// count.
        /// </summary>
        private List<RatingPlayerView> _playerSlots;
        /// <summary>
        /// Latest friends ratings, read by index in OnSetSlotData.
        /// </summary>
        private LeaguePlayerData[] _playerData;
        private int _userId;

        private void UpdateView()
        {
            // The login container shows until the manager is authorized, and its button only while
            // nothing is pending. The invite panel appears once invitables are loaded. The label
            // switches to the no-friends text when no installed friends are known.
            var isAuthorized = _manager.state == SNManagerStates.Authorized;
            loginContainer.SetActive(!isAuthorized);
            loginButton.SetActive(!isAuthorized && _state == State.Idle);
            inviteContainer.SetActive(isAuthorized && _invitables != null);
            inviteLabel.text = _installedFriendsIds.IsNullOrEmpty()
                ? Locale.GetText(NO_FRIENDS)
                : Locale.GetText(SOCIAL_INVITE);
        }

        private void RequestFriendsRatings()
        {
            if (_installedFriendsIds == null)
            {
                Log.Error("[SocialRatingsContainer] null installed friends ids");
                return;
            }

            // A wait window is shown only when there are no cached friends ratings to display in
            // the meantime.
            if (!_ratingsController.HasCache(RatingsType.Friends) && !hasWaitWindow)
            {
                ShowWaitWindow();
            }

            _ratingsController.OnDataReady -= ShowRatings;
            _ratingsController.OnDataReady += ShowRatings;
            _ratingsController.RequestFriendsRatings(_installedFriendsIds);
        }

        private void ShowRatings(LeaguePlayerData[] data, RatingsType type)
        {
            // OnDataReady is raised for any ratings type. Only Friends results are handled here,
            // and the handler unsubscribes after the first one.
            if (type != RatingsType.Friends)
            {
                return;
            }

            _ratingsController.OnDataReady -= ShowRatings;
            ClearWaitCallback();
            _playerData = data;

            // A changed count rebuilds the grid through UpdateScrollGrid, which receives
            // OnInitSlot and OnSetSlotData as callbacks. An equal count refills the existing rows:
            // 4 friends against 4 slots just re-activates and refills slots 0 to 3.
            if (_playerData.Length != _playerSlots.Count)
            {
                NGUIUtilsALNOMEXDependent.UpdateScrollGrid(_playersScrollView, _playersGrid, _playerSlots, _playerData.Length,
                    _playerRatingPrefab, OnInitSlot, OnSetSlotData);
            }
            else
            {
                for (var i = 0; i < _playerData.Length; i++)
                {
                    _playerSlots[i].gameObject.SetActive(true);
                    OnSetSlotData(i, _playerSlots[i]);
                }
            }
        }

        private void OnInitSlot(int index, RatingPlayerView slot)
        {
            // Names the row with a zero-padded index; index 7 becomes 007.
            slot.name = index.ToString("D3");
            slot.ShowProfileEvent += SlotOnShowProfileEvent;
        }

        private void OnSetSlotData(int index, RatingPlayerView slot)
        {
            // Entries are cast to FriendPlayerData. The flag marks the local user's row, whose id
            // matches the one passed to Init.
            var friend = _playerData[index] as FriendPlayerData;
            slot.SetFriendData(friend, _userId == friend.id);
        }

        private void SlotOnShowProfileEvent(int playerId)
        {
            if (ShowPlayerProfileEvent != null)
            {
                ShowPlayerProfileEvent(playerId);
            }
        }
        #endregion Rating =================================
    }
}
