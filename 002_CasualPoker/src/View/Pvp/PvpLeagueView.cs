/*
 * Shows the user's current league in the PvP lobby: title, icon, a countdown to its end and the
 * lobby rating rows, all read from ILeaguesController. Init subscribes to the controller, the tick
 * timer and window events, and draws everything once. OnDestroy removes those subscriptions. The
 * user's row gets an up or down arrow by comparing its place with the place stored through
 * LeaguePlaceSaver. That place is saved when the view is destroyed and when the full ratings
 * window is opened.
 */
using System.Collections.Generic;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Leagues.LeagueInfo;
using CasualPoker.View.Leagues.LeagueRatings;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Pvp
{
    public class PvpLeagueView : MonoBehaviour
    {
        [SerializeField]
        protected UILabel _leagueTitle;
        [SerializeField]
        protected UILabel _finishTimer;
        [SerializeField] 
        protected PrefabIcon _leagueIcon;
        [SerializeField]
        protected UIGrid _ratingGrid;
        [SerializeField]
        protected PvpLeagueRatingSlot _ratingSlotPrefab;

        private ILeaguesController _leaguesController;
        private ProfileParams _profileParams;
        private List<PvpLeagueRatingSlot> _ratingSlots;

        public void Init(ILeaguesController lc, ProfileParams pp)
        {
            _leaguesController = lc;
            _profileParams = pp;
            
            _leaguesController.LobbyListChanged += OnLobbyListChanged;
            _leaguesController.UserInfoChanged += OnUserInfoChanged;

            // Each tick redraws the countdown from the time left in the user's league.
            Timer.instance.AddTickTimer(OnTickTimer);

            // The league icon is hidden while the LeagueChange window is open. Every window open
            // or close checks this again.
            WinManager.instance.OnWindowOpened += OnWindowOpened;
            WinManager.instance.OnWindowClosed += OnWindowClosed;
            
            // These are called by hand so the view is filled without waiting for the first
            // controller event.
            OnLobbyListChanged();
            OnUserInfoChanged();
            
            UpdateLeagueIconVisibility();
        }

        private void OnDestroy()
        {
            // The place is saved before unsubscribing, while the controller's lobby list is still
            // reachable.
            SaveUserPlace();

            WinManager.instance.OnWindowOpened -= OnWindowOpened;
            WinManager.instance.OnWindowClosed -= OnWindowClosed;
            
            if (_leaguesController != null)
            {
                _leaguesController.LobbyListChanged -= OnLobbyListChanged;
                _leaguesController.UserInfoChanged -= OnUserInfoChanged;
            }
            
            Timer.instance.Remove(OnTickTimer);
        }

        private void OnWindowClosed(WindowType obj)
        {
            UpdateLeagueIconVisibility();
        }

        private void OnWindowOpened(WindowType obj)
        {
            UpdateLeagueIconVisibility();
        }

        private void UpdateLeagueIconVisibility()
        {
            var isLeagueChangeOpened = PokerWinUtils.IsWindowOpened(EWindowType.LeagueChange);
            _leagueIcon.gameObject.SetActive(!isLeagueChangeOpened);
        }

        private void OnUserInfoChanged()
        {
            var newInfo = _leaguesController.leagueUserInfo;
            var league = GameDataHelper.GetLeague(_profileParams.gameData, newInfo.league);
            // Every space becomes a line break, so a two-word title such as "Gold League" is drawn
            // on two lines.
            _leagueTitle.text = league.title.Replace(' ', '\n');
            _leagueIcon.SetId(newInfo.league);
            
            OnTickTimer();
        }

        private void OnLobbyListChanged()
        {
            // The rebuild is not run inline here. It is queued through
            // EventDispatcher.AddSingleCall.
            EventDispatcher.instance.AddSingleCall(UpdateLobbyList, false);
        }
        
        private void UpdateLobbyList()
        {
            var lobbyList = _leaguesController.lobbyList;
            // When the row count no longer matches the list, the error is logged, all rows are
            // destroyed and a new set is built below.
            if (_ratingSlots != null && _ratingSlots.Count != lobbyList.Length)
            {
                Debug.LogErrorFormat("[PvpLeagueView] slots count changed: from {0} to {1}", _ratingSlots.Count, lobbyList.Length);
                _ratingSlots = null;
                GameObjectUtils.ClearChildren(_ratingGrid.transform);
            }

            if (_ratingSlots == null)
            {
                _ratingSlots = NGUIUtilsALNOMEXDependent.AddChildren(_ratingGrid, _ratingSlotPrefab, lobbyList.Length);
            }

            for (var i = 0; i < lobbyList.Length; i++)
            {
                // A row is styled as the user's when its player id equals the profile's user id.
                _ratingSlots[i].SetData(lobbyList[i], _profileParams.userId == lobbyList[i].id);
            }

            UpdateSlotsPlaceIndicators();
        }

        private void UpdateSlotsPlaceIndicators()
        {
            var lobbyList = _leaguesController.lobbyList;

            for (var i = 0; i < lobbyList.Length; i++)
            {
                var indicatorState = PvpLeagueRatingSlot.EPlaceIndicatorState.Disabled;
                
                // Only the user's row can show an arrow, and only if a place was saved for the
                // same user and league list. A higher number is a worse place. With 5 saved, place
                // 7 gives Down, place 3 gives Up, and place 5 shows nothing.
                if (_profileParams.userId == lobbyList[i].id)
                {
                    var leagueListId = _leaguesController.leagueUserInfo.leagueListId;
                    var savedUserPlace = LeaguePlaceSaver.GetUserPlace(_profileParams.userId, leagueListId);
                    if (savedUserPlace.HasValue)
                    {
                        if (lobbyList[i].place > savedUserPlace.Value)
                        {
                            indicatorState = PvpLeagueRatingSlot.EPlaceIndicatorState.Down;
                        }
                        else if (lobbyList[i].place < savedUserPlace.Value)
                        {
                            indicatorState = PvpLeagueRatingSlot.EPlaceIndicatorState.Up;
                        }
                    }
                }

                _ratingSlots[i].UpdatePlaceIndicator(indicatorState);
            }
        }

        private void SaveUserPlace()
        {
            // When the user is not in the list, int.MaxValue is stored. Any later place the user
            // shows up at is then lower than that and gives Up.
            var place = int.MaxValue;
            var lobbyList = _leaguesController.lobbyList;
            for (var i = 0; i < lobbyList.Length; i++)
            {
                // The loop does not stop at a match, so if the id appears twice the last place
                // wins.
                if (lobbyList[i].id == _profileParams.userId)
                {
                    place = lobbyList[i].place;
                }
            }
            
            var leagueListId = _leaguesController.leagueUserInfo.leagueListId;
            LeaguePlaceSaver.SaveUserPlace(_profileParams.userId, leagueListId, place);
        }

        private void OnTickTimer()
        {
            // The time left is taken as whole units and formatted by LocalizationHelper for the
            // label.
            var timeToFinish = _leaguesController.leagueUserInfo.timeToEnd.GetTimeToFinishAsInt();
            _finishTimer.text = LocalizationHelper.GetFormatTime(timeToFinish);
        }

        [UsedImplicitly]
        public void OnClickShowLeagueRatings()
        {
            var wi = new LRWindowInfo(_profileParams, _leaguesController);
            WinManager.instance.ShowWindow(wi);
            // The current place is saved once the ratings window has been shown, and the arrows
            // are recomputed against it. As a result, the user's arrow goes off.
            SaveUserPlace();
            UpdateSlotsPlaceIndicators();
        }

        [UsedImplicitly]
        public void OnClickShowLeaguesInfo()
        {
            var wi = new LIWindowInfo(_leaguesController.leagueUserInfo, _profileParams.gameData);
            WinManager.instance.ShowWindow(wi);
        }
    }
}
