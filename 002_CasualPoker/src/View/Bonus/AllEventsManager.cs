/*
 * Owns the controller pairs for bonus events (capsules, money purchases and ability cards) along
 * with the league-finish, rate-us and quest-progress listeners, and wires them all to the user's
 * event controller when the scene starts. Each logic controller is registered as a listener before
 * its view controller first checks events. RealCardEventListener calls StartOpenCapsule and
 * StartBuyingBankMoneyCard to put a view controller into its prediction state. OnDestroy
 * unregisters and disposes the same set and clears the reference the manager published on
 * MainViewController.
 */
using UnityEngine;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Bonus.Purchase;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.Quests;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using CasualPoker.View.Windows.RateUs;
using CasualPoker.View.Leagues;
using CasualPoker.View.Leagues.LeagueFinishing;
using CasualPoker.View.Command;
using CasualPoker.View.Bonus.Abilities;
using DG.Tweening;

namespace CasualPoker.View.Bonus
{
    public class AllEventsManager : MonoBehaviour
    {
        private IEventController _eventController;

        private CapsuleBonusController          _capsuleController;
        private CapsuleBonusViewController      _capsuleViewController;

        private MoneyBonusController            _moneyController;
        private PurchaseBonusViewController     _purchaseViewController;

        private AbilityOpenBonusController      _abilityOpenController;
        private AbilityOpenBonusViewController  _abilityOpenViewController;

        private LFEventController               _leagueFinishController;

        private RateUsEventController           _rateUsController;
        private RateUsViewController            _rateUsViewController;

        private QuestProgressEventListener      _questProgressEventListener;

        private ICommandDispatcher              _dispatcher;
        private UserController                  _userController;

        private MainController                  _mc;

        /// <summary>
        /// Every dependency comes from the main logic controller of the MainViewController
        /// singleton, so that controller must exist before this component starts.
        /// </summary>
        void Start ()
        {
            _mc = Singleton<MainViewController>.instance.mainLogicController;
            _userController = _mc.userController;
            _dispatcher = _mc.commandDispatcher;
            _eventController = _mc.userController.eventController;
            
            InitBonusEvents ();

            // Rate-us and quest listeners are set up after the bonus controllers; quest progress
            // is registered as an info listener rather than a basic one.
            _rateUsController = new RateUsEventController (_dispatcher);
            _rateUsViewController = new RateUsViewController (_rateUsController);
            _eventController.RegisterBasicListener (_rateUsController);
            
            _questProgressEventListener = new QuestProgressEventListener(_userController.questController);
            _eventController.RegisterInfoListener (_questProgressEventListener);
        }

        void OnDestroy ()
        {
            // _eventController is set only in Start, so unregistering is skipped if the component
            // is destroyed before Start ran; the singleton reference is cleared in either case.
            if (_eventController != null)
            {
                _eventController.UnregisterListener(_capsuleController);
                _capsuleViewController.Dispose();

                _eventController.UnregisterListener(_moneyController);
                _purchaseViewController.Dispose();
                
                _eventController.UnregisterListener(_rateUsController);
                _rateUsViewController.Dispose();

				_eventController.UnregisterListener(_questProgressEventListener);

                _eventController.UnregisterListener(_abilityOpenController);
                _abilityOpenViewController.Dispose();

                _eventController.UnregisterListener(_leagueFinishController);
                _leagueFinishController.Dispose();
            }
            Singleton<MainViewController>.instance.SetAllBonusesManager(null);
        }

        public void StartOpenCapsule (CapsuleType ct)
        {
            // Hands a prediction info for this capsule type to the capsule view controller, so the
            // capsule event that the purchase produces is attached to that waiting info when
            // events change.
            _capsuleViewController.RunPrediction(ct);
          
        }

        public void StartBuyingBankMoneyCard ()
        {
            // Follows the same pattern for bank money cards, through the purchase view controller.
            _purchaseViewController.RunPrediction ();
        }

        private void InitBonusEvents ()
        {
            _capsuleController = new CapsuleBonusController(_dispatcher);
            _eventController.RegisterBasicListener(_capsuleController);
            _capsuleViewController = new CapsuleBonusViewController(_capsuleController, _mc.gameDataController, _userController);
            // Called right after registration so that the view controller looks at events its
            // controller already holds.
            _capsuleViewController.CheckEvents();

            _moneyController = new MoneyBonusController(_dispatcher);
            _eventController.RegisterBasicListener(_moneyController);
            _purchaseViewController = new PurchaseBonusViewController(_moneyController, _mc.gameDataController);
            _purchaseViewController.CheckEvents();

            _abilityOpenController = new AbilityOpenBonusController(_dispatcher);
            _eventController.RegisterBasicListener(_abilityOpenController);
            _abilityOpenViewController = new AbilityOpenBonusViewController(_userController.user, _abilityOpenController, _mc.gameDataController);
            _abilityOpenViewController.CheckEvents();

            ProfileParams profileParams = new ProfileParams (_userController.user, _dispatcher, _mc.userProfiles, _mc.clanProfiles, _mc.gameDataController, _mc.errorHandler);
            // The league-finish controller receives the capsule view controller, so the capsule
            // pair must be built earlier in this method.
            _leagueFinishController = new LFEventController (profileParams, _userController.leagues, _capsuleViewController);
            _eventController.RegisterBasicListener (_leagueFinishController);

            // The manager is published only after every controller exists, so code that reaches it
            // through MainViewController finds them initialised.
            Singleton<MainViewController>.instance.SetAllBonusesManager (this);
        }
    }
}
