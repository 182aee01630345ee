using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CasualPoker.Dispatcher;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.View.Windows;
using View.Permanent.BackButton;
using CasualPoker.Logic.Tutor;
using CasualPoker.View.Windows.PlayerProfile;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.Login;
using CasualPoker.View.SceneViews.Base;
using NorleTia.WinSystem;
using UnityEngine;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.Model.Ability;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Network;
using CasualPoker.Network.Requests;
using CasualPoker.Network.Responses;
using TinyJSON;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// The server as the menu side sees it: a dispatcher the test owns under the program's
    /// SessionCommandDispatcher, with the user, game data and battle controllers joined as
    /// MainController joins them. Requests land in <see cref="sent"/> as wire JSON; replies go
    /// through ResponseContainer/BaseResponse.
    /// </summary>
    internal sealed class HeroServer : BaseCommandDispatcher, IErrorHandler, IMoneyView
    {
        public const int ME = 10;

        public const string HEROES =
            "{'list':[{'id':1,'title':'Gambler','featureClass':'gambler','passiveDesc':'p','abilities':[" +
            "{'id':'peek','title':'Peek','desc':'d','hint':'h','rarity':'Normal','applyType':'BeforeAction','usePrice':{'type':'mana','value':1},'buyPrice':{'type':'soft','value':100},'isVisible':1}," +
            "{'id':'swap','title':'Swap','desc':'d','hint':'h','rarity':'Rare','applyType':'BeforeDeal','usePrice':{'type':'mana','value':2},'buyPrice':{'type':'soft','value':300},'isVisible':1}," +
            "{'id':'wild','title':'Wild','desc':'d','hint':'h','rarity':'Epic','applyType':'BeforeDeal','usePrice':{'type':'mana','value':3},'buyPrice':{'type':'soft','value':900},'isVisible':1}]}," +
            "{'id':2,'title':'Mage','featureClass':'mage','passiveDesc':'p','abilities':[" +
            "{'id':'burn','title':'Burn','desc':'d','hint':'h','rarity':'Uncommon','applyType':'BeforeAction','usePrice':{'type':'mana','value':2},'buyPrice':{'type':'soft','value':200},'isVisible':1}]}]}";

        public const string CAPSULES =
            "{'list':[{'id':1,'category':'time','type':'wooden','title':'Wooden','unlockTime':3600,'price':{'type':'soft','value':0},'content':{'count':3,'rarityLow':'Normal','rarityHigh':'Rare'},'moneySoftMin':10}," +
            "{'id':2,'category':'battle','type':'golden','title':'Golden','unlockTime':28800,'price':{'type':'soft','value':500},'content':{'count':6,'rarityLow':'Uncommon','rarityHigh':'Epic'},'guarantee':{'num':1,'rarity':'Rare'},'moneySoftMin':50}]}";

        public readonly List<ProxyObject> sent = new List<ProxyObject>();
        public readonly List<E_ErrorCode> errors = new List<E_ErrorCode>();
        public readonly List<MoneyData> needMoney = new List<MoneyData>();
        public readonly SessionCommandDispatcher session;
        public readonly GameDataController gameData;
        public readonly BattleController battle;
        public readonly UserController user;

        /// <summary>Server replies by request name, sent back on the next frame as a socket would; null = no reply.</summary>
        public Dictionary<string, string[]> replies;

        /// <summary>A bare dispatcher for MainController, which joins the controllers and inits it itself.</summary>
        public HeroServer(Dictionary<string, string[]> replies)
        {
            this.replies = replies;
        }

        public HeroServer()
        {
            session = new SessionCommandDispatcher(this, "en");
            gameData = new GameDataController();
            user = new UserController(session, new MoneyPredictionController(this, this));
            battle = new BattleController(session, gameData, this);
            Init(battle, this);
            session.OnAuthorizationComplete();
            gameData.SetDispatcher(session);
        }

        public override IPingSender pingSender => null;
        protected override void InternalInit() { CallInitComplete(); }
        protected override void InternalReset() { }

        protected override void SendRequest(RequestContainer rc)
        {
            var batch = (ProxyObject)JSON.Load(JSON.Dump(rc, EncodeOptions.NoTypeHints));
            foreach (Variant command in (ProxyArray)batch["commands"])
            {
                sent.Add((ProxyObject)command);
                string[] answer;
                if (replies != null && replies.TryGetValue((string)command["cmd"], out answer))
                    UnityEngine.EngineHost.Post(() => { for (int i = 0; i + 1 < answer.Length; i += 2) Receive(answer[i], answer[i + 1]); });
            }
        }

        public string[] sentCommands => sent.Select(c => (string)c["cmd"]).ToArray();

        public Variant LastData(string cmd) => sent.Last(c => (string)c["cmd"] == cmd)["data"];

        /// <summary>One server message with one command; quotes may be written as '.</summary>
        public void Receive(string cmd, string data)
        {
            string json = "{'timeExecTotal':'0','commands':{'1':[{'cmd':'" + cmd + "','status':'ok','data':" + data + "}]}}";
            OnMessageRecieved(new ResponseContainer(parseContext, (ProxyObject)JSON.Load(json.Replace('\'', '"'))));
        }

        public static string Profile(string name = "Ann", int heroId = 1, int soft = 1000, int nameChanges = 0, int games = 0, int exp = 0)
        {
            return "{'id':" + ME + ",'name':'" + name + "','token':'t1','heroId':" + heroId + ",'isPlaying':false,'isTester':false,'avatarUrl':''," +
                   "'lang':'en','socialNet':'','moneySoft':" + soft + ",'moneyDust':0,'countGames':" + games + ",'countNameChanges':" + nameChanges +
                   ",'idClan':0,'exp':" + exp + ",'registerSince':100}";
        }

        public static string UserHero(int heroId, string hand, string opened, bool getExp = true)
        {
            return "{'heroId':" + heroId + ",'isGetExpNextBattle':" + (getExp ? "true" : "false") + ",'heroHand':" + hand + ",'openedCards':" + opened + "}";
        }

        /// <summary>The game data of the start (heroes, capsules and settings) and the user's first profile.</summary>
        public void Login(string profile = null, string settings = "{'countGamesNameChange':3,'countNameChangesMax':2,'dayNextRemain':0}")
        {
            gameData.RequestData(true);
            Receive("client.game.heroes", HEROES);
            Receive("client.game.capsules", CAPSULES);
            Receive("client.settings.all", "{'settings':" + settings + "}");
            Receive("client.user.profile", profile ?? Profile());
        }

        ICustomHandlersList IErrorHandler.customHandlers => null;
        void IErrorHandler.HandleError(E_ErrorCode info) { errors.Add(info); }
        void IMoneyView.ShowNeedMoney(MoneyData md, string buyPlace) { needMoney.Add(md); }
    }

    public class UserNameTests : EngineScope
    {
        private readonly HeroServer _server = new HeroServer();

        private static T Part<T>(Component parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>The scene's name window with its parts, registered with the window manager as the scene does.</summary>
        internal static EnterNameWindow SceneNameWindow()
        {
            var go = new GameObject("EnterNameWindow");
            go.SetActive(false);
            go.AddComponent<UIPanel>();
            var w = go.AddComponent<EnterNameWindow>();
            w.userNameInput = Part<UIInput>(w);
            w.userNameInput.label = Part<UILabel>(w);
            w.submitButton = Part<UIButton>(w);
            w.cancelButton = Part<UIButton>(w);
            w.buttonsGrid = Part<UIGrid>(w);
            w.badNameError = new GameObject("badNameError");
            w.warningLabel = new GameObject("warningLabel");
            WinManager.instance.Restart();
            WinManager.instance.UnregisterWindow(w.windowType);
            WinManager.instance.RegisterWindow(w);
            return w;
        }

        [Fact]
        public void TheNameWindowAsksForANameAndHandsOnWhatThePlayerTyped()
        {
            _server.Login();
            EnterNameWindow window = SceneNameWindow();
            bool? done = null;
            new UpdateUserName(ok => done = ok, window, _server.session, true).Run();
            Frames(10);
            Assert.True(WinManager.instance.IsWindowOpened(window.windowType));
            Assert.False(window.cancelButton.gameObject.activeSelf);

            window.userNameInput.value = "   ";
            EventDelegate.Execute(window.submitButton.onClick);
            Assert.True(window.badNameError.activeSelf);
            Assert.False(window.submitButton.gameObject.activeSelf);
            Assert.Null(done);

            window.userNameInput.value = " Bob ";
            EventDelegate.Execute(window.userNameInput.onChange);
            Assert.True(window.submitButton.gameObject.activeSelf);
            EventDelegate.Execute(window.userNameInput.onSubmit);
            Assert.True(done);
            Assert.Equal("Bob", (string)_server.LastData("user.updateName")["login"]);
            Frames(10);
            Assert.False(WinManager.instance.IsWindowOpened(window.windowType));

            _server.Receive("client.user.profile", HeroServer.Profile("Bob", nameChanges: 1));
            Assert.Equal("Bob", _server.user.playerData.name);
            Assert.Equal(1, _server.user.user.nameChangesCount);
        }

        [Fact]
        public void ACancelledRenameSendsNothingAndClosesTheWindow()
        {
            _server.Login();
            EnterNameWindow window = SceneNameWindow();
            bool? done = null;
            new UpdateUserName(ok => done = ok, window, _server.session, false).Run();
            Frames(10);
            Assert.True(window.cancelButton.gameObject.activeSelf);
            window.userNameInput.value = "Late";
            EventDelegate.Execute(window.cancelButton.onClick);
            Frames(10);
            Assert.False(WinManager.instance.IsWindowOpened(window.windowType));
            EventDelegate.Execute(window.submitButton.onClick);
            Assert.Null(done);
            Assert.DoesNotContain("user.updateName", _server.sentCommands);
        }

        [Theory]
        [InlineData(2, 0, true, false)]
        [InlineData(2, 1, true, true)]
        [InlineData(2, 2, false, false)]
        [InlineData(0, 0, false, false)]
        public void RenamesAreLimitedByTheServersMaximum(int max, int used, bool available, bool last)
        {
            _server.Login(HeroServer.Profile(nameChanges: used), "{'countGamesNameChange':3,'countNameChangesMax':" + max + ",'dayNextRemain':0}");
            var logic = new PlayerProfileChangeNameLogic(_server.user.user, _server.gameData.settings.nameChangeSettings);
            Assert.Equal(available, logic.changeNameAvailable);
            Assert.Equal(last, logic.lastNameChange);
        }
    }

    /// <summary>The scene's tutor with its config text asset (a prefab field in Unity).</summary>
    internal sealed class SceneTutor : TutorController
    {
        public void SetConfig(string json) { _config = new TextAsset(json.Replace('\'', '"')); }

        /// <summary>The prefab's parts: each empty serialized field of the game's components gets a blank object, as a scene has them.</summary>
        public static void Fill(Component c, int depth = 0)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null)
                        continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                        f.SetValue(c, "");
                    else if (ft.IsArray)
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) && !ft.IsAbstract && depth < 4)
                    {
                        var go = new GameObject(f.Name);
                        go.SetActive(false);
                        go.transform.SetParent(c.transform, false);
                        Component part = ft == typeof(GameObject) || ft == typeof(Transform) ? go.transform : go.AddComponent(ft);
                        if (ft.Assembly == typeof(TutorController).Assembly)
                            Fill(part, depth + 1);
                        go.SetActive(true);
                        f.SetValue(c, ft == typeof(GameObject) ? (object)go : part);
                    }
                }
        }
    }

    /// <summary>The menu scene as MainController sees it, with a saved token and the tutor as first battle logic.</summary>
    internal sealed class TutorGameViewStub : IGameView, IGameEvents, ITokenSaver, IErrorView, IPvpStartBattleView, IDirectStartBattleView
    {
        event Action IPvpStartBattleView.OnRequestPvpBattle { add { } remove { } }
        event Action IPvpStartBattleView.OnSendCancel { add { } remove { } }
        event Action IPvpStartBattleView.OnReadyToStartBattle { add { } remove { } }
        EBattleMode IPvpStartBattleView.battleMode => EBattleMode.Rating;
        int IPvpStartBattleView.arenaId => 1;
        void IPvpStartBattleView.UpdateState(EPvpGameStartState state) { }
        void IPvpStartBattleView.OpponentFound(FoundPlayerData opponentData) { }
        void IPvpStartBattleView.RequestPvpBattle(EBattleMode mode, IGameDataController gameData, User u, int arenaId) { battleRequests.Add(mode + ":" + arenaId); }
        public readonly List<string> battleRequests = new List<string>();
        event Action<int> IDirectStartBattleView.OnRequestGameWithOpponent { add { } remove { } }
        event Action IDirectStartBattleView.OnSendCancel { add { } remove { } }
        event Action IDirectStartBattleView.OnSendConfim { add { } remove { } }
        void IDirectStartBattleView.ShowOpponentRequest(PlayerData opponent) { }
        void IDirectStartBattleView.UpdateState(EDirectGameStartState state, bool isAuthorOpponent) { }

        public IFirstBattleLogic tutor;
        public event Action OnClearData;
        public event Action OnRestartRequested;
        public event Action OnFinishBattle;
        public event Action<E_ErrorCode> OnViewComplete;

        public INameProvider nameProvider { get; set; }
        public ITokenSaver tokenSaver => this;
        public IFirstBattleLogic firstBattleLogic => tutor;
        public IDirectStartBattleView directStartBattleView => this;
        public IPvpStartBattleView pvpStartBattleView => this;
        public IMainLoader mainLoader => null;
        public IErrorView errorView => this;
        public IMoneyView moneyView => null;
        public INewsView newsView => null;
        public ILocalizationController localizationController => null;
        public IOldUserView oldUserView { get; } = new MockOldUserView();
        public string defaultLang => "en";
        public bool hasToken => true;
        public string savedUserToken => "t1";
        public void SaveToken(string token) { }
        public void ClearToken() { }
        public void ShowError(E_ErrorCode info) { }
        public void Unused() { OnClearData(); OnRestartRequested(); OnFinishBattle(); OnViewComplete(0); }
    }

    internal sealed class NoPing : BasePingController
    {
        public override void Start(IErrorHandler eh, IPingSender ps) { }
        public override void Reset() { }
    }

    public class TutorTests : EngineScope
    {
        private const string ARENAS = "{'list':[{'id':1,'title':'Village','type':'pvp_rating','isVisible':1,'buyIn':{'type':'soft','value':50},'battlePrize':{'type':'soft','value':100}}]}";
        private const string LEAGUES = "{'list':[{'id':1,'type':'Beginner','order':1,'title':'B','duration':604800,'placesUp':3,'placesDown':0,'heroDailyExp':100,'capsuleDailySoft':50,'rewards':[{'from':1,'to':3,'reward':[]}]}]}";

        /// <summary>What the server answers on the way from the start to the menu; the login also carries the tutorial step.</summary>
        private static Dictionary<string, string[]> StartReplies(string step)
        {
            var profile = new[] { "client.user.profile", HeroServer.Profile(), "client.user.tutorialInfo", "{'step':'" + step + "'}" };
            return new Dictionary<string, string[]>
            {
                { "session.start", new[] { "client.session.start", "{'sid':'s1'}" } },
                { "user.login.byToken", profile },
                { "user.heroes.info", new[] { "client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['peek']", "['peek']") + "]}" } },
                { "user.events", new[] { "client.user.events", "{'listType':'all','events':{}}" } },
                { "bank.cards", new[] { "client.bank.cards", "{'list':[]}" } },
                { "user.promos", new[] { "client.user.promos", "{'list':[]}" } },
                { "user.option.getAll", new[] { "client.user.option.getAll", "{'list':[]}" } },
                { "rewardSequence.configuration", new[] { "client.rewardSequence.configuration", "{'rewards':[],'nextExp':{'epic':0,'capsule1':0,'capsule2':0}}" } },
                { "user.league.info", new[] { "client.user.league.info", "{'idLeague':1,'timeRemain':1000,'idLeagueStarted':5,'leaguesStats':[]}" } },
                { "user.league.lobby", new[] { "client.user.league.lobby", "{'idLeagueStarted':5,'users':[]}" } },
                { "user.quests.all", new[] { "client.user.quests.all", "{'timeRemainChange':0,'timeRemainNew':0,'maxQuests':3,'quests':[]}" } },
                { "news.get", new[] { "client.news.all", "{'list':[]}" } },
                { "game.heroes", new[] { "client.game.heroes", HeroServer.HEROES } },
                { "game.arenas", new[] { "client.game.arenas", ARENAS } },
                { "game.capsules", new[] { "client.game.capsules", HeroServer.CAPSULES } },
                { "game.leagues", new[] { "client.game.leagues", LEAGUES } },
                { "settings.get", new[] { "client.settings.all", "{'settings':{'tutorial':{'abilities':{}},'countGamesNameChange':3,'countNameChangesMax':2,'dayNextRemain':0}}" } },
                { "game.start.user.checkRequest", null },
            };
        }

        /// <summary>The program's start with the tutor joined as MainViewController joins it.</summary>
        private TutorGameViewStub _view = new TutorGameViewStub();
        private SceneTutor _tutor;

        /// <summary>The scenarios listen to static UI events: the tutor drops them as it does on a restart.</summary>
        public override void Dispose()
        {
            _tutor?.Restart();
            base.Dispose();
        }

        private MainController Start(HeroServer server, string config)
        {
            var view = _view;
            var main = new MainController(view, view, server, new NoPing());
            var go = new GameObject("Tutor");
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.SetActive(false);
            var tutor = _tutor = go.AddComponent<SceneTutor>();
            SceneTutor.Fill(tutor);
            go.SetActive(true);
            tutor.SetConfig(config);
            tutor.Init(main, new BackButtonController(), new GameObject("Windows").AddComponent<PokerWindowManager>(), new Transform[0]);
            view.tutor = tutor;
            main.Init();
            return main;
        }

        [Fact]
        public void AUserPastTheFirstStepGoesToTheMenuWithoutATutorialBattle()
        {
            var server = new HeroServer(StartReplies("BATTLE_DONE"));
            MainController main = Start(server, "{'tutors':[],'macros':{}}");
            Assert.True(FramesUntil(() => main.gameState == EGameState.MainMenu), main.gameState.ToString());
            Assert.DoesNotContain("game.start.pvp.request", server.sentCommands);
        }

        private const string BATTLE_TUTOR = "{'tutors':[{'type':'tutor_battle','priority':1,'canSendTutorSteps':true,'commandsJson':[" +
            "{'type':'rewindToServerStep','data':{}},{'type':'delay','data':{'delay':0.2,'serverStep':'B1'}}," +
            "{'type':'delay','data':{'delay':0.2,'serverStep':'B2'}},{'type':'delay','data':{'delay':0.2,'serverStep':'B3'}}]}],'macros':{}}";

        private static void BattleStarts(HeroServer server)
        {
            server.Receive("client.game.start.ok", "{'id':'b1','idInternal':7,'players':[{'id':10,'name':'me','hero':{'id':1}},{'id':20,'name':'bot','hero':{'id':2}}]}");
        }

        private void AssertTutorialSteps(HeroServer server, string sentSteps)
        {
            Assert.True(FramesUntil(() => server.sentCommands.Contains("user.option.set")));
            Assert.Equal(sentSteps, string.Join(",", server.sent.Where(c => (string)c["cmd"] == "user.setTutorialStep").Select(c => (string)c["data"]["step"])));
            Variant mark = server.LastData("user.option.set");
            Assert.Equal("tutor_battle", (string)mark["key"]);
            Assert.Equal("1", (string)mark["value"]);
        }

        [Fact]
        public void ANewUserIsSentIntoTheTutorialBattleAndTakenThroughItsSteps()
        {
            var server = new HeroServer(StartReplies("START"));
            MainController main = Start(server, BATTLE_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.StartFirstBattle));
            Variant start = server.LastData("game.start.pvp.request");
            Assert.Equal("tutorial", (string)start["gameType"]);
            Assert.Equal(0, (int)start["idArena"]);

            BattleStarts(server);
            Assert.Equal(EGameState.BattleInProgress, main.gameState);
            AssertTutorialSteps(server, "B1,B2,B3");
        }

        private const string NAME_TUTOR = "{'tutors':[{'type':'tutor_enterName','priority':2,'commandsJson':[" +
            "{'type':'activateMockGameView','data':{}},{'type':'setGameViewState','data':{'state':'WaitForRealBattle'}}," +
            "{'type':'enterNameAndRequestBattle','data':{}}]}],'macros':{}}";

        [Theory]
        [InlineData(3, 0, true)]
        [InlineData(5, 0, true)]
        [InlineData(2, 0, false)]
        [InlineData(3, 1, false)]
        public void AfterEnoughBattlesTheBattleButtonAsksForANameFirst(int battles, int nameChanges, bool asked)
        {
            var replies = StartReplies("DONE");
            replies["user.login.byToken"][1] = HeroServer.Profile(games: battles, nameChanges: nameChanges);
            var server = new HeroServer(replies);
            MainController main = Start(server, NAME_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.MainMenu));
            Frames(2);
            _view.nameProvider = UserNameTests.SceneNameWindow();

            // the arena screen's battle button (PvpScreen.OnStartBattleEvent)
            UIGameEvents.SendBattleButtonClick();
            main.gameView.pvpStartBattleView.RequestPvpBattle(EBattleMode.Rating, main.gameDataController, main.userController.user, 1);
            Frames(10);
            var window = (EnterNameWindow)_view.nameProvider;
            Assert.Equal(asked, WinManager.instance.IsWindowOpened(window.windowType));
            Assert.Equal(asked ? 0 : 1, _view.battleRequests.Count);
            if (!asked)
                return;

            window.userNameInput.value = "Bob";
            EventDelegate.Execute(window.submitButton.onClick);
            Assert.Equal("Bob", (string)server.LastData("user.updateName")["login"]);
            Assert.Equal(new[] { "Rating:1" }, _view.battleRequests);
            Assert.Equal("tutor_enterName", (string)server.LastData("user.option.set")["key"]);
            Assert.Same(_view, main.gameView);
        }

        [Theory]
        [InlineData("B1", "B2,B3")]
        [InlineData("B2", "B3")]
        [InlineData("B3", "B3")]
        public void AResumedTutorialBattleGoesOnAfterTheServersStep(string step, string sentSteps)
        {
            var replies = StartReplies(step);
            replies["user.login.byToken"][1] = HeroServer.Profile().Replace("'registerSince'", "'gameId':'b1','registerSince'");
            var server = new HeroServer(replies);
            MainController main = Start(server, BATTLE_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.ResumeBattle));
            BattleStarts(server);
            AssertTutorialSteps(server, sentSteps);
        }
    }

    public class HeroDeckTests : EngineScope
    {
        private readonly HeroServer _server = new HeroServer();
        private HeroScreenData _screen;

        /// <summary>Logs in, receives the user's heroes and builds the hero screen data joined as PvpScreen joins it.</summary>
        private void OpenHeroScreen(int soft = 1000)
        {
            _server.Login(HeroServer.Profile(soft: soft));
            _server.Receive("client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['peek']", "['peek','swap']") + "," + HeroServer.UserHero(2, "['burn']", "['burn']") + "]}");
            var uc = _server.user;
            _screen = new HeroScreenData(uc.user.heroes.Select(h => new HeroCardData(h, _server.gameData)).ToList(), _server.gameData);
            _screen.OnInterfaceHeroHandUpdate += uc.UpdateHeroHand;
            _screen.OnInterfaceAbilityBuy += uc.BuyAbility;
            uc.OnOneHeroUpdated += _screen.ServerUpdateHero;
            uc.OnUserHeroesUpdated += () => _screen.ServerUpdateHeroes(uc.user.heroes);
        }

        [Fact]
        public void AnEditedDeckIsSavedAndTheServersHeroUpdateReachesTheScreen()
        {
            OpenHeroScreen();
            _screen.InterfaceHeroHandUpdate(1, new[] { "swap", "peek" });
            Variant save = _server.LastData("user.abilities.save");
            Assert.Equal(1, (int)save["idHero"]);
            Assert.Equal(new[] { "swap", "peek" }, ((ProxyArray)save["abilities"]).Select(v => (string)v).ToArray());
            Assert.Equal(new[] { "swap", "peek" }, _screen.GetHeroById(1).userData.heroHand);

            HeroCardData updated = null;
            _screen.OnServerUserHeroDataUpdated += d => updated = d;
            _server.Receive("client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['swap']", "['peek','swap']") + "]}");
            Assert.Equal(1, updated.hero.id);
            Assert.Equal(new[] { "swap" }, updated.userData.heroHand);
            Assert.Equal(new[] { "swap" }, _server.user.user.GetHeroData(1).heroHand);
            Assert.Equal(new[] { "burn" }, _server.user.user.GetHeroData(2).heroHand);
        }

        [Fact]
        public void ChoosingAHeroMakesItCurrentAtOnceAndTellsTheServer()
        {
            OpenHeroScreen();
            Assert.Equal(1, _server.user.user.currentHero.heroId);
            _server.user.SetHero(2);
            Assert.Equal(2, _server.user.user.currentHero.heroId);
            Variant set = _server.LastData("user.heroes.setCurrent");
            Assert.Equal(2, (int)set["idHero"]);
            Assert.Equal("pvp_rating", (string)set["gameType"]);
        }

        private AbilityCardWindowInfo AbilityCard(int heroId, string abilityId)
        {
            HeroCardData hero = _screen.GetHeroById(heroId);
            return AbilityCardWindowInfo.CreateDetailedView(_server.gameData.GetAbilityData(heroId, abilityId), hero.userData, null,
                a => _screen.InterfaceAbilityBuy(heroId, a.id), _server.user, _screen);
        }

        [Fact]
        public void AnAbilityIsBoughtForItsPriceAndOpenedAtOnce()
        {
            OpenHeroScreen(soft: 1000);
            Assert.True(AbilityCard(1, "wild").TryToBuy());
            Variant buy = _server.LastData("user.abilities.buy");
            Assert.Equal(1, (int)buy["idHero"]);
            Assert.Equal("wild", (string)buy["idAbility"]);
            Assert.Equal(100, _server.user.moneyController.money.GetValue(MoneyData.EType.soft));
            Assert.True(_screen.GetHeroById(1).userData.IsOpened("wild"));
            Assert.True(AbilityCard(1, "wild").isOpened);
        }

        [Fact]
        public void AnAbilityIsNotBoughtWhenItIsOpenOrTheMoneyIsShort()
        {
            OpenHeroScreen(soft: 250);
            Assert.False(AbilityCard(1, "swap").TryToBuy());
            Assert.Empty(_server.needMoney);
            Assert.False(AbilityCard(1, "wild").TryToBuy());
            Assert.Equal(650, _server.needMoney.Single().value);
            Assert.DoesNotContain("user.abilities.buy", _server.sentCommands);
            Assert.Equal(250, _server.user.moneyController.money.GetValue(MoneyData.EType.soft));
        }

        [Fact]
        public void AFullHeroListReplacesTheHeroesAndRefreshesTheScreenOnlyOnAChange()
        {
            OpenHeroScreen();
            int refreshes = 0;
            _screen.OnServerUpdateAllHeroes += () => refreshes++;
            string same = "{'list':[" + HeroServer.UserHero(1, "['peek']", "['peek','swap']") + "," + HeroServer.UserHero(2, "['burn']", "['burn']") + "]}";
            _server.Receive("client.user.heroes.info", same);
            Assert.Equal(0, refreshes);
            _server.Receive("client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['swap']", "['peek','swap']") + "," + HeroServer.UserHero(2, "['burn']", "['burn']", false) + "]}");
            Assert.Equal(1, refreshes);
            Assert.False(_screen.GetHeroById(2).userData.isGetExpNextBattle);
            Assert.Equal(new[] { "swap" }, _screen.GetHeroById(1).userData.heroHand);
        }

        [Theory]
        [InlineData(100, 100, true, 2)]
        [InlineData(100, 119, true, 2)]
        [InlineData(100, 120, false, 0)]
        [InlineData(100, 81, true, 2)]
        [InlineData(100, 0, false, 0)]
        public void TheHeroThatJustGotItsDailyExpIsFound(int daily, int gained, bool found, int heroId)
        {
            OpenHeroScreen();
            ExpAnimDataAnalyzer.InitHeroData(_server.user.user);
            _server.Receive("client.user.profile", HeroServer.Profile(exp: gained));
            _server.Receive("client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['peek']", "['peek','swap']") + "," + HeroServer.UserHero(2, "['burn']", "['burn']", false) + "]}");
            var anim = ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(_server.user.user, daily);
            Assert.Equal(found, anim != null);
            if (found)
            {
                Assert.Equal(heroId, anim.heroId);
                Assert.Equal(gained, anim.expDiff);
            }
            Assert.Null(ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(_server.user.user, daily));
        }
    }
}
