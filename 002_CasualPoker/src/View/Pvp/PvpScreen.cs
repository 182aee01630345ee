/*
 * Builds the PvP screen from the app-wide controllers and keeps it in sync with them. Start wires
 * everything together: social-network state, user hero updates and the opponent-search events, the
 * profile button, the league view, the hero choose panel and a runtime-created arena chooser. The
 * player's heroes go into one HeroScreenData; hand edits, ability buys and hero selection from the
 * panel go to the UserController. Server hero updates come back into that same data object. When
 * the arena chooser fires its start event, a rating battle is launched for the chosen arena, and
 * OnDestroy drops the static and controller subscriptions.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Quests;
using CasualPoker.Social;
using CasualPoker.View.Permanent;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.Windows.PlayerProfile;
using NorleTia.WinSystem;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Pvp
{
    public class PvpScreen : MonoBehaviour
    {
        public PvpLeagueView leagueView;
        public PvpHeroChoosePanel heroChoosePanel;
        public Animator screenAnimator;

        [SerializeField] protected Transform _chooseArenaParent;
        [SerializeField] protected PvpScreenChooseArena _chooseArenaPrefab;
        [SerializeField] protected UserProfileButton userProfileButtonPrefab;
        [SerializeField] protected Transform _profileButtonParent;

        private UserProfileButton _profileButtonInstance;

        private UserController _userController;
        private ISNManager _snManager;
        private ProfileParams _profileParams;
        private HeroScreenData _data;
        private PvpScreenChooseArena _chooseArena;

        /// <summary>
        /// Static so it can run without a screen instance. It is an iterator, so the user's hero
        /// list is read only when the caller enumerates it, yielding one HeroCardData per hero in
        /// list order.
        /// </summary>
        public static IEnumerable<HeroCardData> CreateHeroCardData(MainController mlc)
        {
            var lst = mlc.userController.user.heroes;
            foreach (var uhd in lst)
                yield return new HeroCardData(uhd, mlc.gameDataController);
        }

        private void Start()
        {
            var mlc = Singleton<MainViewController>.instance.mainLogicController;
            
            _snManager = Singleton<MainViewController>.instance.snManager;
            _snManager.StateChanged += SnManagerOnStateChanged;

            _userController = mlc.userController;
            _userController.OnOneHeroUpdated += OnOneHeroUpdated;
            _userController.OnUserHeroesUpdated += OnUserHeroesUpdated;

            // This one ProfileParams is shared by the league view, the profile window, the arena
            // chooser (user id and game data) and the battle start call.
            _profileParams = new ProfileParams(mlc.userController.user, mlc.commandDispatcher, 
                mlc.userProfiles, mlc.clanProfiles, mlc.gameDataController, mlc.errorHandler);
            leagueView.Init(mlc.userController.leagues, _profileParams);

            // The profile button is created only when no instance exists yet, and its click is
            // routed to the profile window.
            if (_profileButtonInstance == null)
                _profileButtonInstance = _profileButtonParent.AddChildSimple(userProfileButtonPrefab);
            _profileButtonInstance.OnUserProfileRequested += OnShowUserProfile;
            // This uses _snManager and _userController, so it must stay after both are assigned.
            UpdateUserProfileButton();

            UIGameEvents.LookingForOpponentStart += OnLookingForOpponentStart;
            UIGameEvents.LookingForOpponentEnd += OnLookingForOpponentEnd;

            // Must come before heroChoosePanel.Init, which receives _data, and after
            // _profileParams, whose gameData it reads.
            CreateHeroScreenData();
            heroChoosePanel.Init(_data, _userController, mlc.gameDataController);
            heroChoosePanel.HeroSelected += OnHeroSelected;
            heroChoosePanel.HeroDeckEditEvent += OnHeroDeckEditEvent;
            heroChoosePanel.EnableNotifications(_userController, mlc.gameDataController);

            // The start handler is subscribed before Init, and OnStartBattleEvent later reads the
            // chooser's arenaId from this instance.
            _chooseArena = _chooseArenaParent.AddChildSimple(_chooseArenaPrefab);
            _chooseArena.StartBattleEvent += OnStartBattleEvent;
            _chooseArena.Init(_profileParams.userId, _profileParams.gameData, _userController.moneyController);
        }

        public void OnStartBattleEvent()
        {
            UIGameEvents.SendBattleButtonClick();
            Singleton<MainViewController>.instance.StartPvpBattle(
                EBattleMode.Rating, _profileParams.gameData, _userController.user, _chooseArena.arenaId);
        }

        /// <summary>
        /// After a social-network state change, the icon and avatar are refreshed and the stored
        /// profile info for the player's own id is removed.
        /// </summary>
        private void SnManagerOnStateChanged()
        {
            UpdateUserProfileButton();
            _profileParams.userProfiles.RemoveInfo(_userController.user.playerData.id);
        }

        /// <summary>
        /// UIGameEvents are static, so without these removals they would keep calling into a
        /// destroyed screen. The null checks cover the case where Start never ran.
        /// </summary>
        private void OnDestroy()
        {
            UIGameEvents.LookingForOpponentStart -= OnLookingForOpponentStart;
            UIGameEvents.LookingForOpponentEnd -= OnLookingForOpponentEnd;

            if (_snManager != null)
                _snManager.StateChanged -= SnManagerOnStateChanged;

            if (_userController != null)
            {
                _userController.OnOneHeroUpdated -= OnOneHeroUpdated;
                _userController.OnUserHeroesUpdated -= OnUserHeroesUpdated;
            }
        }

        private void OnLookingForOpponentStart()
        {
            // The trigger strings must match the parameter names in the screen's Animator
            // controller.
            screenAnimator.SetTrigger("ToSearch");
        }

        private void OnLookingForOpponentEnd()
        {
            screenAnimator.SetTrigger("FromSearch");
        }

        private void OnShowUserProfile()
        {
            PlayerProfileWindowInfo.ShowUser(_profileParams);
        }

        private void UpdateUserProfileButton()
        {
            _profileButtonInstance.SetSocialIconVisibility(_snManager.state == SNManagerStates.Authorized);
            _profileButtonInstance.ShowAvatar(_userController.user.playerData.avatarUrl);
        }
        
        private void CreateHeroScreenData()
        {
            // The argument-less call resolves to the private instance overload, which forwards to
            // the static one with the singleton's main logic controller.
            _data = new HeroScreenData(this.CreateHeroCardData(), _profileParams.gameData);
            _data.OnInterfaceHeroHandUpdate += OnInterfaceHeroHandUpdate;
            _data.OnInterfaceAbilityBuy += OnInterfaceAbilityBuy;
        }
        
        private void OnHeroDeckEditEvent(int heroId)
        {
            // heroId is used directly as the key into _data.allHeroes, so it must be present
            // there.
            var info = new AllAbilitiesWindowInfo(_data, _userController,
                PermanentViewManager.instance.hintManager, _data.allHeroes[heroId]);
            WinManager.instance.ShowWindow(info);
        }

        private void OnHeroSelected(int heroId)
        {
            _userController.SetHero(heroId);
        }

        private void OnInterfaceAbilityBuy(int heroId, string abilityId)
        {
            _userController.BuyAbility(heroId, abilityId);
        }

        private void OnInterfaceHeroHandUpdate(int heroId, string[] hand)
        {
            _userController.UpdateHeroHand(heroId, hand);
        }
        
        private void OnUserHeroesUpdated()
        {
            _data.ServerUpdateHeroes(_userController.user.heroes);
        }

        private void OnOneHeroUpdated(UserHeroData uhd)
        {
            _data.ServerUpdateHero(uhd);
        }

        private IEnumerable<HeroCardData> CreateHeroCardData()
        {
            return CreateHeroCardData(Singleton<MainViewController>.instance.mainLogicController);
        }
    }
}
