using System;
using System.Collections.Generic;
using NorleTia;
using CasualPoker.Dispatcher;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.Logic.Controllers.Proxy;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Network;
using CasualPoker.Purchases;
using Logic;

namespace CasualPoker.Logic.Controllers {
    public class MainController
    {
        public event Action<EGameState> OnGameStateChanged;

        public event Action RequestGameDataCompleteEvent;

        public event Action OnReseting;

        public RequestSender requestSender { get; private set; }
        
        public UserController userController { get; private set; }

        public RatingsController ratingsController { get; private set; }

        public NewsController newsController => _newsController;

        public DirectBattleLobbyController directBattleLobbyController { get; private set; }
        
        public IBattleController battleController => _battleController;

        public Dto.IParseContext parseContext => _battleController;

        public ICommandDispatcher commandDispatcher => _sessionDispatcher;

        public IGameDataController gameDataController => _gameDataController;

        public IProxyController proxyController => _proxyController;

        public IErrorHandler errorHandler => _errorHandler;

        public IPingController pingController => _pingController;

        public NorleTia.ErrorHandling.IExceptionSender exceptionSender => _exceptionSender;

        public HeroBattleActivityController heroBattleActivityController { get; private set; }
        
        public IClanEvents clanEvents => _clanEvents;

        public IClanProfiles clanProfiles => _clanEvents.profiles;
        
        public IUserProfiles userProfiles => _userProfiles;

        public EGameState gameState
        {
            get
            {
                if (_currentState == null)
                    return EGameState.Undefined;
                return _currentState.state;
            }
        }

        readonly BaseCommandDispatcher _baseDispatcher;
        readonly ErrorHandler _errorHandler;
        readonly BasePingController _pingController;
        readonly CPExceptionSender _exceptionSender;
        
        readonly GameDataController _gameDataController;

        readonly List<IDispatcherHolder> _dispatcherHolders;
        readonly List<ISessionHolder> _sessionHolders;

        private readonly IGameEvents _gameEvents;
        
        readonly IPurchaseServiceHolder _purchasesHolder;

        IGameView _gameView;
        SessionCommandDispatcher _sessionDispatcher;
        SocketErrorHandler _socketErrorHandler;
        BattleController _battleController;
        ProxyController _proxyController;
        NewsController _newsController;
        GameState _currentState;
        ClanEvents _clanEvents;
        IUserProfiles _userProfiles;

        bool _mustUpdate;
        
        public MainController(IGameView gameView, IGameEvents gameEvents, BaseCommandDispatcher baseDispatcher,
            BasePingController pingController, IPurchaseServiceHolder purchasesHolder = null)
        {  
            _gameEvents = gameEvents;
            _gameEvents.OnRestartRequested += OnUrgentRestartRequested;
            
            _purchasesHolder = purchasesHolder;
            
            SetGameView(gameView);

            _dispatcherHolders = new List<IDispatcherHolder>();
            _sessionHolders = new List<ISessionHolder>();
            
            _baseDispatcher = baseDispatcher;

            _errorHandler = new ErrorHandler(_gameView.errorView);
            _errorHandler.OnError += OnUrgentRestartRequested;
            AddDispatcherHolder(_errorHandler);

			_socketErrorHandler = new SocketErrorHandler(_errorHandler);
            _socketErrorHandler.OnNeedToRestart += OnSocketNeedToRestart;

            _pingController = pingController;

            _exceptionSender = new CPExceptionSender();
            
            AddDispatcherHolder(_exceptionSender);

            _gameDataController = new GameDataController();
            AddDispatcherHolder(_gameDataController);

            _newsController = new NewsController();
            AddDispatcherHolder(_newsController);
            
            _newsController.OnUpdateRecieved += OnNewsUpdateRecieved;
        }

        public void SetGameView(IGameView gv)
        {
            _gameView = gv;
        }

        public IGameView gameView => _gameView;

        public void Init()
        {
            Init(EGameState.Undefined);
        }

        public void Restart()
        {
            OnUrgentRestartRequested();
        }

        public void Dispose()
        {
            Reset(true);
            _baseDispatcher.Dispose();
        }

        public void AddDispatcherHolder(IDispatcherHolder dh)
        {
            _dispatcherHolders.Add(dh);
        }

        public void AddSessionHolder(ISessionHolder sh)
        {
            _sessionHolders.Add(sh);
            if(_sessionDispatcher != null && _sessionDispatcher.hasSession)
                sh.SetSessionId(_sessionDispatcher.sessionId);
        }

        void Init(EGameState prevState)
        {
            InstantiateInnerFields();

            InitState state = new InitState(OnInitComplete, _baseDispatcher, _battleController, _socketErrorHandler);
            SetNewCurrentState(state, prevState);
        }

        private void OnSocketNeedToRestart()
        {
            OnUrgentRestartRequested();
        }

        void OnUrgentRestartRequested()
        {
            EGameState prevState = EGameState.Undefined;
            if (_currentState != null)
            {
                prevState = _currentState.state;
            }
			RestartGame(true, prevState);
        }

        void RestartGame(bool terminateCurrentState, EGameState prevState)
        {
            Reset(terminateCurrentState);
            ResetState state = new ResetState(OnResetComplete, _baseDispatcher);
            SetNewCurrentState(state, prevState);
        }

		void Reset(bool terminateCurrentState)
        {
            ActionExtension.Fire(OnReseting);
            _clanEvents?.Dispose();
            userController?.Dispose();
            
            if (_sessionDispatcher.hasSession)
            {
                for (int i = 0; i < _dispatcherHolders.Count; i++)
                {
                    _dispatcherHolders[i].ResetDispatcherField();
                }

                foreach (var sessionHolder in _sessionHolders)
                {
                    sessionHolder.SetSessionId(null);
                }
            }
            
            _pingController.Reset();
            
            if(_currentState != null && terminateCurrentState)
                _currentState.Terminate();
        }

        private void InstantiateInnerFields()
        {
            _sessionDispatcher = new SessionCommandDispatcher(_baseDispatcher, _gameView.defaultLang);

            userController = new UserController(_sessionDispatcher, 
                new MoneyPredictionController(errorHandler, _gameView.moneyView, _purchasesHolder));
            userController.OnUserCreated += OnUserCreated;

            _battleController = new BattleController(_sessionDispatcher, _gameDataController, _errorHandler);

            requestSender = new RequestSender(commandDispatcher, _battleController);
            ratingsController = new RatingsController(_sessionDispatcher);
            directBattleLobbyController = new DirectBattleLobbyController(_sessionDispatcher);

            _proxyController = new ProxyController(_sessionDispatcher);

            _userProfiles = new UserProfiles(commandDispatcher);
           
            _clanEvents = new ClanEvents(userController, _userProfiles, commandDispatcher);

            heroBattleActivityController = new HeroBattleActivityController(_battleController, userController);
        }

        void OnResetComplete(bool success)
        {
            CheckCommandResult(success);

            if (_mustUpdate)
            {
                return;
            }
            
            Init(EGameState.Reset);
        }

        void OnInitComplete(bool success)
        {
            CheckCommandResult(success);
            _pingController.Start(_errorHandler, _baseDispatcher.pingSender);
            
            GameState newState = new SessionStartState(OnSessionStarted, _sessionDispatcher);

            SetNewCurrentState(newState, EGameState.Init);
        }

        void OnSessionStarted(bool success)
        {
            CheckCommandResult(success);

            foreach (var sessionHolder in _sessionHolders)
            {
                sessionHolder.SetSessionId(_sessionDispatcher.sessionId);
            }

            SetDispatcherInHolders(false);

            GameState newState;

            if (_gameView.tokenSaver.hasToken)
            {
                newState = new LoginByTokenState(OnLoginComplete, userController, _gameView.oldUserView, _gameView.tokenSaver.savedUserToken);
            }
            else
            {
                newState = new LoginByNameState(OnLoginComplete, userController, _gameView.oldUserView, string.Empty, _gameView.localizationController.currentLocaleId);
            }
           
            SetNewCurrentState(newState, EGameState.SessionStart);
        }

        private void OnUserCreated()
        {
            _battleController.SetCurrentUserId(userController.playerData.id);
        }

        void OnLoginComplete(bool success)
        {
            CheckCommandResult(success);

            _sessionDispatcher.OnAuthorizationComplete();

            SetDispatcherInHolders(true);

            _gameView.tokenSaver.SaveToken(userController.playerData.token);

            GameState newState = new RequestGameDataState(OnRequestGameDataComplete, _gameDataController, true);
            SetNewCurrentState(newState, EGameState.Login);
        }

        void OnRequestGameDataComplete(bool success)
        {
            CheckCommandResult(success);

            if(success)
            {
                ActionExtension.Fire(RequestGameDataCompleteEvent);
            }

            if (userController.hasActiveBattle)
            {
                ResumeGame(EGameState.RequestAdditionalData);
            }
            else if (_gameView.firstBattleLogic.isNeedToStartFirstBattle)
            {
                GameState state = new StartFirstBattleState(OnStartFirstBattleComplete, commandDispatcher, battleController);
                SetNewCurrentState(state, EGameState.RequestAdditionalData);
            }
            else
            {
                SetMenuState(EGameState.RequestAdditionalData);
            }
        }

        void OnStartFirstBattleComplete(bool success)
        {
            CheckCommandResult(success);
            OnBattleStarted(EGameState.StartFirstBattle);
        }
        
        void ResumeGame(EGameState prevState)
        {
            GameState state = new ResumeBattleState(OnResumeBattleComplete, userController.PopActiveBattleId(), commandDispatcher, battleController);
            SetNewCurrentState(state, prevState);
        }

        private void OnResumeBattleComplete(bool success)
        {
            CheckCommandResult(success);
            OnBattleStarted(EGameState.ResumeBattle);
        }

        void SetMenuState(EGameState prevState)
        {
            MainMenuState mainMenuState = new MainMenuState(OnMainMenuResult, _gameView, _gameEvents, commandDispatcher, battleController, userController.playerData.id);
            SetNewCurrentState(mainMenuState, prevState);
        }

        void OnMainMenuResult(bool success)
        {
            CheckCommandResult(success);

            MainMenuState mainMenuState = _currentState as MainMenuState;

            switch (mainMenuState.executeResult)
            {
                case MainMenuState.EResult.ClearAllData:
                    {
                        _gameView.tokenSaver.ClearToken();
                        RestartGame(false, EGameState.MainMenu);
                    }
                    break;
                case MainMenuState.EResult.StartBattle:
                    {
                        OnBattleStarted(EGameState.MainMenu);
                    }
                    break;
            }
        }

        void OnBattleStarted(EGameState prevState)
        {
            GameState state = new BattleState(OnBattleFinished, _gameEvents);
            SetNewCurrentState(state, prevState);
        }

        void OnBattleFinished(bool success)
        {
            CheckCommandResult(success);

            _battleController.Reset();
            
            SetMenuState(EGameState.BattleInProgress);
        }

        void CheckCommandResult(bool success)
        {
            if (false == success)
            {
#if UNITY_EDITOR
                throw new Exception("CommandResult = FALSE");
#endif
            }
        }

        void SetNewCurrentState(GameState newState, EGameState previousState)
        {
            _currentState = newState;

            Log.Trace("[MainController.NewState] {0}", _currentState.state);

            OnGameStateChanged?.Fire(_currentState.state);

            _currentState.Run();
        }

        void OnNewsUpdateRecieved(NewsInfo newsInfo)
        {
            if (newsInfo.type == NewsInfo.EType.must)
            {
                _mustUpdate = true;
                Reset(true);
            }
        }

        void SetDispatcherInHolders(bool requireAuthorization)
        {
            for (int i = 0; i < _dispatcherHolders.Count; i++)
            {
                if (_dispatcherHolders[i].requireAuthorization == requireAuthorization)
                {
                    _dispatcherHolders[i].SetDispatcher(_sessionDispatcher);
                }
            }
        }
    }
}
