/*
 * Builds and holds the app's view-side services, and switches scenes by reacting to the logic
 * layer's game states. Init creates the views and managers, creates MainController with a network
 * dispatcher, and subscribes to its state-change and reset events. GameStateChangeHandler then
 * clears restart listeners on Reset, creates purchases and the PvP view on Init, and creates the
 * social manager once login data is requested. For Init, MainMenu and BattleInProgress it starts a
 * loader only when no loader is running. LoaderCompleteHandler disposes each finished loader and
 * starts the GameLoader's nextLoader, if it has one, which chains scene loads one after another.
 */
using System;
using System.Collections.Generic;
using NorleTia;
using NorleTia.Loading;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Analytics;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Tutor;
using CasualPoker.Dispatcher;
using CasualPoker.Audio;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Model.Battle;
using CasualPoker.Purchases;
using CasualPoker.Social;
using CasualPoker.View.Bonus;
using CasualPoker.View.Bundles;
using CasualPoker.View.GameLoading;
using CasualPoker.View.Notifications;
using CasualPoker.View.Notifications.Emitters;
using CasualPoker.View.Permanent;
using CasualPoker.View.Scenarios;
using CasualPoker.View.SceneViews.Login;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.UIIcons;
using CasualPoker.Logic.Controllers.Localization;
using Logic;
using Utils.Ngui;
using Object = UnityEngine.Object;
using JetBrains.Annotations;
using NorleTia.AssetsManager;
using NorleTia.BetterNotifications;
using NorleTia.ErrorHandling;
using NorleTia.Notifications;
using NorleTia.Utils;

namespace CasualPoker.View
{
    /// <summary> Контроллер приложения </summary>
    public class MainViewController : Singleton<MainViewController>,
        IGameView, IGameEvents,
        IMainLoader,
        IPurchaseServiceHolder, ISNManagerHolder
    {
        #region const

        /// <summary>
        /// Ключ для заморозки кнопки назад во время загрузки сцены
        /// </summary>
        private const string LOCK_BACK_BUTTON = "MainViewController.loading";

        /// <summary>
        /// Both exception limits are passed to CPExceptionLogger in Init, together with
        /// MainController's exception sender.
        /// </summary>
        private const int SAME_EXCEPTION_MAX_COUNT = 1;
        private const int SAME_EXCEPTION_SEND_PERIOD = 15;

        #endregion

        #region fields

        /// <summary>
        /// Контроллер для получения имени пользователя
        /// </summary>
        private INameProvider _nameProvider;

        /// <summary>
        /// Реализация для сохранения токена и следующего адреса сервера
        /// </summary>
        private PrefsGameSaver _prefsSaver;

        /// <summary>
        /// Created once in Init and kept for the app's lifetime.
        /// </summary>
        private DirectStartBattleView _directStartBattleView;
        /// <summary>
        /// Created in OnInit each time the Init state arrives and disposed in ResetingHandler, so
        /// pvpStartBattleView is null before the first Init state and after each reset.
        /// </summary>
        private PvpStartBattleView _pvpStartBattleView;

        /// <summary>
        /// Registered as a restart listener in Init, so it is restarted on every Reset state.
        /// </summary>
        private ErrorView _errorView;
        private NewsView _newsView;

        /// <summary>
        /// Набор объектов перезапускаемых при входе/выходе из профиля пользователя
        /// </summary>
        private List<IRestartListener> _restartListeners;

        /// <summary>
        /// Текущий активный загрузчик уровня
        /// </summary>
        private ILoader _currentLoader;

        /// <summary>
        /// Built in Init with MainController and registered as a dispatcher holder;
        /// SetAllBonusesManager forwards to it, so that call needs Init to have run first.
        /// </summary>
        private MoneyView _moneyView;

        private BundleGameManager _bundleManager;
        private ILocalizationController _localizationController;

        private ExceptionLogger _exceptionLogger;
        private ScenariosManager _scenariosManager;
        /// <summary>
        /// Created in OnInit and disposed in ResetingHandler, so its lifetime runs from one Init
        /// state to the next reset.
        /// </summary>
        private PurchaseService _purchases;
        /// <summary>
        /// Created on the first RequestAdditionalData state after startup or a reset, and disposed
        /// in ResetingHandler.
        /// </summary>
        private SNManager _snManager;
        private UIIconManager _icons;
        private TutorController _tutorController;
        private SNDispatcherEvents _snDispatcherEvents;
        private ClanTops _clanTops;
        private UserProfiles _userProfiles;
        private NotifEmittersHolder _notifEmittersHolder;

        /// <summary> используется для тестов согласия </summary>
        [CanBeNull] private ICustomBillingFactory _customBillingFactory;

        #endregion

        public NotifEmittersHolder notifEmittersHolder
        {
            get { return _notifEmittersHolder; }
        }

        /// <summary>
        /// Контроллер для получения имени пользователя
        /// </summary>
        public INameProvider nameProvider
        {
            get { return _nameProvider; }
        }

        /// <summary>
        /// Реализация для сохранения токена и следующего адреса сервера
        /// </summary>
        public ITokenSaver tokenSaver
        {
            get { return _prefsSaver; }
        }

        public IDirectStartBattleView directStartBattleView
        {
            get { return _directStartBattleView; }
        }

        public IMainLoader mainLoader
        {
            // The controller is its own main loader, so this property returns the same instance.
            get { return this; }
        }

        public IPvpStartBattleView pvpStartBattleView
        {
            get { return _pvpStartBattleView; }
        }

        public IErrorView errorView
        {
            get { return _errorView; }
        }

        public IMoneyView moneyView
        {
            get { return _moneyView; }
        }

        public INewsView newsView
        {
            get { return _newsView; }
        }

        public ILocalizationController localizationController
        {
            get { return _localizationController; }
        }

        public IOldUserView oldUserView { get; private set; }

        public string defaultLang
        {
            // Reads the localization controller's current locale id, so it needs Init to have run
            // first.
            get { return _localizationController.currentLocaleId; }
        }

        public IFirstBattleLogic firstBattleLogic
        {
            get { return _tutorController; }
        }

        /// <summary> верхние кланы для обычного юзера </summary>
        public IClanTops clanTops
        {
            get { return _clanTops; }
        }

        /// <summary> Событие о начале процесса загрузки </summary>
        public event Action OnStartLoading;

        /// <summary> Событие об окончании процесса загрузки </summary>
        public event Action OnFinishLoading;

        /// <summary> Возвращает true в случае, когда загрузка выполняется </summary>
        public bool inProgress
        {
            // True from StartLoading until DisposeCurrentLoader clears the field, including the
            // gap between two chained loaders.
            get { return _currentLoader != null; }
        }

        public BundleGameManager bundleGameManager
        {
            get { return _bundleManager; }
        }

        public MainController mainLogicController { get; private set; }

        public AllEventsManager allEventsManager { get; private set; }

        #region scenarios

        public ScenariosManager scenariosManager
        {
            get { return _scenariosManager; }
        }

        #endregion

        #region purchaves

        /// <summary>
        /// Explicit implementation, so the purchase service can be reached only through an
        /// IPurchaseServiceHolder reference; it is null outside the span from the Init state to the
        /// next reset.
        /// </summary>
        IPurchaseService IPurchaseServiceHolder.purchases
        {
            get { return _purchases; }
        }

        #endregion

        #region social

        public ISNManager snManager
        {
            get { return _snManager; }
        }

        /// <summary>
        /// Raised after ResetingHandler disposes the social manager and again after OnLoginComplete
        /// creates a new one, so subscribers should re-read snManager, which may be null.
        /// </summary>
        public event Action ManagerChanged;

        #endregion

        public IUIIconManager icons
        {
            get { return _icons; }
        }

        public TopPanelLastViewedMoney lastViewedMoney { get; private set; }

        public event Action OnClearData;

        public event Action OnFinishBattle;

        /// <summary>
        /// Инициализация приложения.
        /// Вызывается сразу после создания прецеденции.
        /// </summary>
        /// <param name="serverUrl">URL сервера приложения</param>
        /// <param name="abSettings">URL для получения списка бандлов,
        /// папка в которой лежат бандлы на сервере,
        /// папка для кеша бандлов и версия приложения</param>
        public void Init(string serverUrl, AssetBundleManagerSettings abSettings)
        {
            // Restart listeners are called in the order they are added here: scenarios, the
            // permanent view manager, the error view, the tutor, news, clan tops, notification
            // emitters, then last viewed money.
            _restartListeners = new List<IRestartListener>();

            oldUserView = new RealOldUserView();
            _scenariosManager = new ScenariosManager();
            _restartListeners.Add(_scenariosManager);

            _restartListeners.Add(PermanentViewManager.instance);


            _errorView = new ErrorView();
            _restartListeners.Add(_errorView);

            _localizationController = new LocalizationController();
            // A locale change does not relocalize here; it raises OnRestartRequested through
            // RestartRequestHandler.
            _localizationController.OnLocaleChanged += RestartRequestHandler;

            _prefsSaver = new PrefsGameSaver(serverUrl);
            // This controller is passed in three argument positions, together with the network
            // dispatcher built from the server URL and a new ping controller.
            mainLogicController = new MainController(this, this, CreateDispatcher(serverUrl), new PingController(),
                this);
            mainLogicController.OnGameStateChanged += GameStateChangeHandler;
            mainLogicController.OnReseting += ResetingHandler;

            _directStartBattleView = new DirectStartBattleView();

            // The audio controller is initialized only when the permanent view manager has an
            // audio container.
            if (PermanentViewManager.instance.audioContainer != null)
            {
                CPAudioController.Init(mainLogicController, PermanentViewManager.instance.audioContainer);
            }

            _moneyView = new MoneyView(mainLogicController, PermanentViewManager.instance.hintManager);
            // Dispatcher holders receive MainController's command dispatcher; the pause tracker is
            // registered in the same way.
            mainLogicController.AddDispatcherHolder(_moneyView);
            mainLogicController.AddDispatcherHolder(new GamePauseTracker());

            PermanentViewManager.instance.Init(mainLogicController.pingController);

            EventDispatcher.instance.OnAppQuit += ApplicationQuitHandler;

            // The tutor controller comes from the permanent view manager instead of being created
            // here, and is then wired to the logic controller and the shared UI helpers.
            _tutorController = PermanentViewManager.instance.tutorController;
            _tutorController.Init(mainLogicController, PermanentViewManager.instance.backButtonController,
                PermanentViewManager.instance.pokerWinManager,
                PermanentViewManager.instance.tutorHighlightedObjects);
            _restartListeners.Add(_tutorController);

            _bundleManager = new BundleGameManager(new AssetBundleManager(PermanentViewManager.instance, abSettings),
                mainLogicController.errorHandler);

            // MainController.Init runs only after the bundle manager exists; the news view,
            // exception logger and analytics are built after it and read members of the
            // controller.
            mainLogicController.Init();

            _newsView = new NewsView(mainLogicController.newsController);
            _restartListeners.Add(_newsView);

            _exceptionLogger = new CPExceptionLogger(mainLogicController.exceptionSender, "3.4.10",
                SAME_EXCEPTION_MAX_COUNT, SAME_EXCEPTION_SEND_PERIOD);
            _exceptionLogger.SetLogFilter(new DefLogFilter());

            _icons = new UIIconManager();
            // Every icon binder the permanent view manager supplies is registered with the icon
            // manager.
            foreach (var binder in PermanentViewManager.instance.GetIconBinders())
            {
                _icons.Register(binder);
            }

            AnalyticsController.instance.Init(new AnalyticsContext(mainLogicController, "3.4.10", this));

            // Social dispatcher events get the token saver and RestartRequestHandler, so they too
            // can ask for an app restart.
            _snDispatcherEvents = new SNDispatcherEvents(tokenSaver, RestartRequestHandler);
            mainLogicController.AddDispatcherHolder(_snDispatcherEvents);
            mainLogicController.AddDispatcherHolder(new NotificationTokenSender());
            DeviceSNManager.Activate(mainLogicController);

            _clanTops = new ClanTops();
            mainLogicController.AddDispatcherHolder(_clanTops);
            _restartListeners.Add(_clanTops);

            _notifEmittersHolder = new NotifEmittersHolder(mainLogicController);
            _restartListeners.Add(_notifEmittersHolder);

            lastViewedMoney = new TopPanelLastViewedMoney();
            _restartListeners.Add(lastViewedMoney);

            UIInputGuardian.Activate();
        }

        public void ClearUserData()
        {
            OnClearData.Fire();
        }

        public void FinishBattle()
        {
            OnFinishBattle.Fire();
        }

        public void StartDirectBattle(int rivalId)
        {
            _directStartBattleView.RequestGameWithOpponent(rivalId);
        }

        public void StartPvpBattle(EBattleMode mode, IGameDataController gameData, Model.User u, int arenaId)
        {
            // Goes through the logic controller's gameView rather than the private field, which
            // resolves to this controller's own PvP view.
            mainLogicController.gameView.pvpStartBattleView.RequestPvpBattle(mode, gameData, u, arenaId);
        }

        public void SetNameProvider(INameProvider np)
        {
            _nameProvider = np;
        }

        public void SetAllBonusesManager(AllEventsManager abm)
        {
            allEventsManager = abm;
            // Stores the events manager and passes it on to the money view.
            _moneyView.SetAllBonusesManager(abm);
        }


        #region IRestartRequestHandler

        /// <summary> === IRestartRequestHandler === </summary>
        public event Action OnRestartRequested;

        #endregion

        #region private methods

        private void RestartRequestHandler()
        {
            OnRestartRequested.Fire();
        }

        /// <summary>
        /// Остановка и очистка данных объектов приложения перед перезапуском.
        /// </summary>
        private void RestartHandler()
        {
            // Every listener is restarted first; only then is a running loader unlocked and
            // disposed.
            for (int i = 0; i < _restartListeners.Count; i++)
            {
                _restartListeners[i].Restart();
            }

            if (_currentLoader != null)
            {
                DisposeCurrentLoader();
            }
        }

        private void StartLoading(ILoader newLoader)
        {
            // The completion handler is attached before the loader is handed to the permanent view
            // manager, so the back button stays locked until that loader finishes or a reset
            // disposes it.
            _currentLoader = newLoader;
            _currentLoader.OnLoaded += LoaderCompleteHandler;
            OnStartLoading.Fire();
            PermanentViewManager.instance.backButtonController.activityLocker.Lock(LOCK_BACK_BUTTON);
            PermanentViewManager.instance.StartLoading(_currentLoader);
        }

        private void DisposeCurrentLoader()
        {
            // Unlocks the back button with the same key used in StartLoading, detaches the
            // handler, disposes the loader and clears the field, after which inProgress is false.
            PermanentViewManager.instance.backButtonController.activityLocker.Unlock(LOCK_BACK_BUTTON);
            _currentLoader.OnLoaded -= LoaderCompleteHandler;
            _currentLoader.Dispose();
            _currentLoader = null;
        }

        /// <summary>
        /// Загрузчик закончил выполнение. Необходимо уничтожить его инстанс, 
        /// и, если задан следующий загрузчик, запустить его.
        /// </summary>
        /// <param name="loader">Загрузчик, закончивший выполнение</param>
        private void LoaderCompleteHandler(ILoader loader)
        {
            // nextLoader is read before DisposeCurrentLoader clears the field. Only a GameLoader
            // can chain: if it names a next loader, OnFinishLoading fires and that loader starts
            // at once, so listeners see a finish followed by a new start.
            ILoader nextLoader = null;
            if (_currentLoader is GameLoader)
            {
                nextLoader = (_currentLoader as GameLoader).nextLoader;
            }

            DisposeCurrentLoader();
            OnFinishLoading.Fire();

            if (nextLoader != null)
            {
                StartLoading(nextLoader);
            }
        }

        private void GameStateChangeHandler(EGameState gameState)
        {
            // First pass: side effects for each state, run even while a loader is active.
            switch (gameState)
            {
                case EGameState.Reset:
                    RestartHandler();
                    break;
                case EGameState.Init:
                    OnInit();
                    break;
                case EGameState.RequestAdditionalData:
                    OnLoginComplete();
                    break;
            }

            // Second pass: a scene loader starts only if none is running. For example, a MainMenu
            // state that arrives during GameStartLoader starts nothing here, so any follow-on load
            // has to come through a nextLoader.
            if (_currentLoader == null)
            {
                switch (gameState)
                {
                    case EGameState.Init:
                        StartLoading(new GameStartLoader(mainLogicController, _localizationController, _bundleManager));
                        break;
                    case EGameState.MainMenu:
                        StartLoading(new MainMenuLoader(mainLogicController, _bundleManager));
                        break;
                    case EGameState.BattleInProgress:
                        StartLoading(new BattleSceneLoader(mainLogicController, _bundleManager));
                        break;
                }
            }
        }

        private void ResetingHandler()
        {
            // Disposes the PvP view, purchases and social manager through ref, then raises
            // ManagerChanged.
            Snippets.Dispose(ref _pvpStartBattleView);
            Snippets.Dispose(ref _purchases);
            Snippets.Dispose(ref _snManager);
            ManagerChanged.Fire();
        }

        private void OnInit()
        {
            // The purchase service gets the optional custom billing factory as it is, which may be
            // null.
            _purchases = new PurchaseService(mainLogicController.userController, mainLogicController.errorHandler,
                _customBillingFactory);
            TutorBattleStartController tsc = new TutorBattleStartController(mainLogicController.heroBattleActivityController);
            _pvpStartBattleView = new PvpStartBattleView(tsc);
        }

        private void OnLoginComplete()
        {
            // Sets the user id for error reports, then hands the user controller to the
            // localization controller.
            ErrorView.SetUserId(mainLogicController.userController.user.playerData.id);
            _localizationController.SetController(mainLogicController.userController);

            // The social manager is created once after startup or a reset; later login-data states
            // reuse it until ResetingHandler disposes it.
            if (_snManager == null)
            {
                UserController uc = mainLogicController.userController;
                _snManager = new SNManager(uc.socialNet, uc.user, _snDispatcherEvents, new SimpleSocialConflictResolver(),
                    mainLogicController.gameDataController);
                _snManager.Init();
                ManagerChanged.Fire();
            }
        }

        private void ApplicationQuitHandler()
        {
            // MainController and the exception logger are disposed only if Init has created the
            // controller.
            if (mainLogicController != null)
            {
                mainLogicController.Dispose();
                _exceptionLogger.Dispose();
            }
        }

        private static BaseCommandDispatcher CreateDispatcher(string serverUrl)
        {
            return new NetworkCommandDispatcher(serverUrl);
        }

        #endregion
    }
}
