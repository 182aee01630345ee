using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Logic.Tutor;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Network;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.SceneViews.Heroes.Cards;
using CasualPoker.View.SceneViews.Login;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using NorleTia.WinSystem;
using TinyJSON;
using UnityEngine;
using View.Permanent.BackButton;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// The hero tests' server: joined to the BattleController as MainController joins it, with the user's controller
    /// on a money prediction whose money view keeps what was missing; the start data and profiles in the wire format.
    /// </summary>
    internal sealed class HeroServer : TestServer, IMoneyView
    {
        public const string HEROES =
            "{'list':[{'id':1,'abilities':[" +
            "{'id':'peek','rarity':'Normal','applyType':'BeforeAction','usePrice':{'type':'mana','value':1},'buyPrice':{'type':'soft','value':100}}," +
            "{'id':'swap','rarity':'Rare','applyType':'BeforeDeal','usePrice':{'type':'mana','value':2},'buyPrice':{'type':'soft','value':300}}," +
            "{'id':'wild','rarity':'Epic','applyType':'BeforeDeal','usePrice':{'type':'mana','value':3},'buyPrice':{'type':'soft','value':900}}]}," +
            "{'id':2,'abilities':[" +
            "{'id':'burn','rarity':'Uncommon','applyType':'BeforeAction','usePrice':{'type':'mana','value':2},'buyPrice':{'type':'soft','value':200}}]}]}";

        public const string CAPSULES =
            "{'list':[{'id':1,'category':'time','type':'wooden','title':'Wooden','unlockTime':3600,'price':{'type':'soft','value':0},'content':{'count':3,'rarityLow':'Normal','rarityHigh':'Rare'},'moneySoftMin':10}," +
            "{'id':2,'category':'battle','type':'golden','title':'Golden','unlockTime':28800,'price':{'type':'soft','value':500},'content':{'count':6,'rarityLow':'Uncommon','rarityHigh':'Epic'},'guarantee':{'num':1,'rarity':'Rare'},'moneySoftMin':50}]}";

        public const string SETTINGS = "{'tutorial':{'abilities':{}},'countGamesNameChange':3,'countNameChangesMax':2,'dayNextRemain':0}";

        public readonly List<MoneyData> needMoney = new List<MoneyData>();
        public readonly UserController user;

        public HeroServer() : base(join: false)
        {
            user = new UserController(session, new MoneyPredictionController(this, this));
            JoinBattle();
        }

        public static string Profile(string name = "Ann", int soft = 1000, int nameChanges = 0, int games = 0, int exp = 0, string battle = "")
        {
            return "{'id':10,'name':'" + name + "','token':'t1','heroId':1,'lang':'en','moneySoft':" + soft + ",'moneyDust':0,'countGames':" + games +
                   ",'countNameChanges':" + nameChanges + ",'idClan':0,'exp':" + exp + ",'gameId':'" + battle + "','registerSince':100}";
        }

        public static string UserHero(int heroId, string hand, string opened, bool getExp = true)
        {
            return "{'heroId':" + heroId + ",'isGetExpNextBattle':" + (getExp ? "true" : "false") + ",'heroHand':" + hand + ",'openedCards':" + opened + "}";
        }

        /// <summary>The game data of the start (heroes, capsules, settings) and the user's first profile.</summary>
        public void Login(string profile = null, string settings = SETTINGS)
        {
            gameData.RequestData(true);
            Receive("client.game.heroes", HEROES);
            Receive("client.game.capsules", CAPSULES);
            Receive("client.settings.all", "{'settings':" + settings + "}");
            Receive("client.user.profile", profile ?? Profile());
        }

        void IMoneyView.ShowNeedMoney(MoneyData md, string buyPlace) { needMoney.Add(md); }
    }

    /// <summary>What a scene or prefab gives the game's components: blank parts for their serialized fields.</summary>
    internal static class HeroScene
    {
        public static void Fill(Component c, int depth = 0)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null)
                        continue;
                    if (ft == typeof(string))
                        f.SetValue(c, "");
                    else if (ft.IsArray)
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) && !ft.IsAbstract && depth < 7)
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

        /// <summary>An object with the component and its parts; a window is registered with the window manager, as the scene's registrator does.</summary>
        public static T Object<T>(Action<T> prefabData = null, bool active = true) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            if (typeof(BaseWindow).IsAssignableFrom(typeof(T)))
                go.AddComponent<UIPanel>();
            var c = go.AddComponent<T>();
            Fill(c);
            prefabData?.Invoke(c);
            var window = c as BaseWindow;
            if (window != null)
            {
                WinManager.instance.Restart();
                WinManager.instance.UnregisterWindow(window.windowType);
                WinManager.instance.RegisterWindow(window);
            }
            else
                go.SetActive(active);
            return c;
        }

        public static EnterNameWindow NameWindow()
        {
            return Object<EnterNameWindow>(w => w.userNameInput.label = w.gameObject.AddComponent<UILabel>());
        }
    }

    public class UserNameTests : EngineScope
    {
        private readonly HeroServer _server = new HeroServer();

        [Fact]
        public void TheNameWindowAsksForANameAndSendsWhatThePlayerTyped()
        {
            _server.Login();
            EnterNameWindow window = HeroScene.NameWindow();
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
            EnterNameWindow window = HeroScene.NameWindow();
            bool? done = null;
            new UpdateUserName(ok => done = ok, window, _server.session, false).Run();
            Frames(10);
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
            _server.Login(HeroServer.Profile(nameChanges: used), HeroServer.SETTINGS.Replace("'countNameChangesMax':2", "'countNameChangesMax':" + max));
            var logic = new PlayerProfileChangeNameLogic(_server.user.user, _server.gameData.settings.nameChangeSettings);
            Assert.Equal(available, logic.changeNameAvailable);
            Assert.Equal(last, logic.lastNameChange);
        }
    }

    /// <summary>The permanent view's tutor, with its config text asset (a prefab field in Unity).</summary>
    internal sealed class HeroTutor : TutorController
    {
        public void SetConfig(string json) { _config = new TextAsset(json.Replace('\'', '"')); }
    }

    /// <summary>The game view as MainController sees it: a saved token, the tutor as first battle logic, menu views that record.</summary>
    internal sealed class HeroGameView : IGameView, IGameEvents, ITokenSaver, IErrorView, IPvpStartBattleView, IDirectStartBattleView
    {
        public readonly List<string> battleRequests = new List<string>();
        public IFirstBattleLogic tutor;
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
        public event Action OnClearData, OnRestartRequested, OnFinishBattle, OnRequestPvpBattle, OnSendCancel, OnReadyToStartBattle, OnSendConfim;
        public event Action<E_ErrorCode> OnViewComplete;
        public event Action<int> OnRequestGameWithOpponent;
        public EBattleMode battleMode => EBattleMode.Rating;
        public int arenaId => 1;
        public void UpdateState(EPvpGameStartState state) { }
        public void UpdateState(EDirectGameStartState state, bool isAuthorOpponent) { }
        public void OpponentFound(FoundPlayerData opponentData) { }
        public void ShowOpponentRequest(PlayerData opponent) { }
        public void RequestPvpBattle(EBattleMode mode, IGameDataController gameData, User u, int arena) { battleRequests.Add(mode + ":" + arena); }
    }

    internal sealed class HeroNoPing : BasePingController
    {
        public override void Start(IErrorHandler eh, IPingSender ps) { }
        public override void Reset() { }
    }

    public class TutorTests : EngineScope
    {
        private const string BATTLE_TUTOR = "{'tutors':[{'type':'tutor_battle','priority':1,'canSendTutorSteps':true,'commandsJson':[" +
            "{'type':'rewindToServerStep','data':{}},{'type':'delay','data':{'delay':0.2,'serverStep':'B1'}}," +
            "{'type':'delay','data':{'delay':0.2,'serverStep':'B2'}},{'type':'delay','data':{'delay':0.2,'serverStep':'B3'}}]}],'macros':{}}";

        private const string NAME_TUTOR = "{'tutors':[{'type':'tutor_enterName','priority':2,'commandsJson':[" +
            "{'type':'activateMockGameView','data':{}},{'type':'setGameViewState','data':{'state':'WaitForRealBattle'}}," +
            "{'type':'enterNameAndRequestBattle','data':{}}]}],'macros':{}}";

        private readonly HeroGameView _view = new HeroGameView();
        private HeroTutor _tutor;

        /// <summary>What the server answers from the start to the menu; the login carries the tutorial step.</summary>
        private static TestServer Server(string step, string profile = null)
        {
            var replies = new Dictionary<string, string[]>();
            void Reply(string cmd, string data) => replies[cmd] = new[] { "client." + cmd, data };
            Reply("session.start", "{'sid':'s1'}");
            Reply("user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['peek']", "['peek']") + "]}");
            Reply("user.events", "{'listType':'all','events':{}}");
            Reply("bank.cards", "{'list':[]}");
            Reply("user.promos", "{'list':[]}");
            Reply("user.option.getAll", "{'list':[]}");
            Reply("rewardSequence.configuration", "{'rewards':[],'nextExp':{'epic':0,'capsule1':0,'capsule2':0}}");
            Reply("user.league.info", "{'idLeague':1,'timeRemain':1000,'idLeagueStarted':5,'leaguesStats':[]}");
            Reply("user.league.lobby", "{'idLeagueStarted':5,'users':[]}");
            Reply("user.quests.all", "{'timeRemainChange':0,'timeRemainNew':0,'maxQuests':3,'quests':[]}");
            Reply("game.heroes", HeroServer.HEROES);
            Reply("game.arenas", "{'list':[{'id':1,'title':'V','type':'pvp_rating','isVisible':1,'buyIn':{'type':'soft','value':50},'battlePrize':{'type':'soft','value':100}}]}");
            Reply("game.capsules", HeroServer.CAPSULES);
            Reply("game.leagues", "{'list':[{'id':1,'type':'Beginner','order':1,'title':'B','duration':604800,'placesUp':3,'placesDown':0,'heroDailyExp':100,'capsuleDailySoft':50,'rewards':[{'from':1,'to':3,'reward':[]}]}]}");
            replies["news.get"] = new[] { "client.news.all", "{'list':[]}" };
            replies["settings.get"] = new[] { "client.settings.all", "{'settings':" + HeroServer.SETTINGS + "}" };
            replies["user.login.byToken"] = new[] { "client.user.profile", profile ?? HeroServer.Profile(), "client.user.tutorialInfo", "{'step':'" + step + "'}" };
            return new TestServer(bare: true) { replies = replies };
        }

        /// <summary>The program's start, with the tutor of the permanent view joined as MainViewController joins it.</summary>
        private MainController Start(TestServer server, string config)
        {
            var main = new MainController(_view, _view, server, new HeroNoPing());
            _tutor = HeroScene.Object<HeroTutor>(t => UnityEngine.Object.DontDestroyOnLoad(t.gameObject));
            _tutor.SetConfig(config);
            _tutor.Init(main, new BackButtonController(), new GameObject("Windows").AddComponent<PokerWindowManager>(), new Transform[0]);
            _view.tutor = _tutor;
            main.Init();
            return main;
        }

        /// <summary>The scenarios listen to static UI events: the tutor drops them, as on a restart.</summary>
        public override void Dispose()
        {
            _tutor?.Restart();
            base.Dispose();
        }

        private void BattleStartsAndTutorialStepsAreSent(TestServer server, string steps)
        {
            server.Receive("client.game.start.ok", "{'id':'b1','idInternal':7,'players':[{'id':10,'name':'me','hero':{'id':1}},{'id':20,'name':'bot','hero':{'id':2}}]}");
            Assert.True(FramesUntil(() => server.sentCommands.Contains("user.option.set")));
            Assert.Equal(steps, string.Join(",", server.sent.Where(c => (string)c["cmd"] == "user.setTutorialStep").Select(c => (string)c["data"]["step"])));
            Variant mark = server.LastData("user.option.set");
            Assert.Equal("tutor_battle", (string)mark["key"]);
            Assert.Equal("1", (string)mark["value"]);
        }

        [Fact]
        public void ANewUserIsSentIntoTheTutorialBattleAndTakenThroughItsSteps()
        {
            TestServer server = Server("START");
            MainController main = Start(server, BATTLE_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.StartFirstBattle));
            Variant start = server.LastData("game.start.pvp.request");
            Assert.Equal("tutorial", (string)start["gameType"]);
            Assert.Equal(0, (int)start["idArena"]);
            BattleStartsAndTutorialStepsAreSent(server, "B1,B2,B3");
            Assert.Equal(EGameState.BattleInProgress, main.gameState);
        }

        [Theory]
        [InlineData("B1", "B2,B3")]
        [InlineData("B2", "B3")]
        [InlineData("B3", "B3")]
        public void AResumedTutorialBattleGoesOnAfterTheServersStep(string step, string steps)
        {
            TestServer server = Server(step, HeroServer.Profile(battle: "b1"));
            MainController main = Start(server, BATTLE_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.ResumeBattle));
            BattleStartsAndTutorialStepsAreSent(server, steps);
        }

        [Theory]
        [InlineData(3, 0, true)]
        [InlineData(5, 0, true)]
        [InlineData(2, 0, false)]
        [InlineData(3, 1, false)]
        public void AfterEnoughBattlesTheBattleButtonAsksForANameFirst(int battles, int nameChanges, bool asked)
        {
            TestServer server = Server("B3", HeroServer.Profile(games: battles, nameChanges: nameChanges));
            MainController main = Start(server, NAME_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.MainMenu));
            Assert.DoesNotContain("game.start.pvp.request", server.sentCommands);
            Frames(2);
            EnterNameWindow window = HeroScene.NameWindow();
            _view.nameProvider = window;

            // the arena screen's battle button (PvpScreen.OnStartBattleEvent)
            UIGameEvents.SendBattleButtonClick();
            main.gameView.pvpStartBattleView.RequestPvpBattle(EBattleMode.Rating, main.gameDataController, main.userController.user, 1);
            Frames(10);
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
    }

    public class HeroDeckTests : EngineScope
    {
        private readonly HeroServer _server = new HeroServer();
        private HeroScreenData _screen;

        private static string Heroes(string hand1 = "['peek']", bool getExp2 = true)
        {
            return "{'list':[" + HeroServer.UserHero(1, hand1, "['peek','swap']") + "," + HeroServer.UserHero(2, "['burn']", "['burn']", getExp2) + "]}";
        }

        /// <summary>Logs in, receives the user's heroes and builds the hero screen data joined as PvpScreen joins it.</summary>
        private void OpenHeroScreen(int soft = 1000)
        {
            _server.Login(HeroServer.Profile(soft: soft));
            _server.Receive("client.user.heroes.info", Heroes());
            UserController uc = _server.user;
            _screen = new HeroScreenData(uc.user.heroes.Select(h => new HeroCardData(h, _server.gameData)).ToList(), _server.gameData);
            _screen.OnInterfaceHeroHandUpdate += uc.UpdateHeroHand;
            _screen.OnInterfaceAbilityBuy += uc.BuyAbility;
            uc.OnOneHeroUpdated += _screen.ServerUpdateHero;
            uc.OnUserHeroesUpdated += () => _screen.ServerUpdateHeroes(uc.user.heroes);
        }

        /// <summary>The deck window of the menu scene; its hand's card prefab is a draggable card.</summary>
        private static AllAbilitiesWindow DeckWindow()
        {
            var card = HeroScene.Object<DragAbilityCard>(null, false);
            return HeroScene.Object<AllAbilitiesWindow>(w =>
            {
                typeof(BaseAbilitiesContainer).GetField("_cardPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(w.hand, card);
                foreach (var grid in w.GetComponentsInChildren<UIGrid>(true))
                    grid.maxPerLine = 4;
                foreach (var scroll in w.GetComponentsInChildren<UIScrollView>(true))
                    scroll.gameObject.AddComponent<UIPanel>();
                foreach (var icon in w.GetComponentsInChildren<ExtShaderUISprite>(true).Concat(card.GetComponentsInChildren<ExtShaderUISprite>(true)))
                    if (icon.name == "_abilityIcon")
                        icon.gameObject.AddComponent<CasualPoker.View.UIIcons.UIIconAtlasAbility>();
            });
        }

        [Fact]
        public void ACardSwappedIntoTheDeckInTheDeckWindowIsSaved()
        {
            OpenHeroScreen();
            var window = DeckWindow();
            WinManager.instance.ShowWindow(new AllAbilitiesWindowInfo(_screen, _server.user, HeroScene.Object<HintManager>(), _screen.allHeroes[1]));
            Frames(10);
            var storage = (GridAbilitiesStorage)window.storage;
            Assert.NotNull(window.hand.GetCard("peek"));
            Assert.Null(window.hand.GetCard("swap"));

            storage.GetCard("swap").gameObject.SendMessage("OnLongPress", null, SendMessageOptions.RequireReceiver);
            Frames(2);
            AbilityCard peek = window.hand.GetCard("peek");
            peek.GetComponentInChildren<UIEventListener>(true).onClick(peek.gameObject);
            Frames(10);
            Variant save = _server.LastData("user.abilities.save");
            Assert.Equal(1, (int)save["idHero"]);
            Assert.Equal(new[] { "swap" }, ((ProxyArray)save["abilities"]).Select(v => (string)v).ToArray());
            Assert.NotNull(window.hand.GetCard("swap"));
            Assert.NotNull(storage.GetCard("peek"));
        }

        [Fact]
        public void TheServersHeroUpdatesReachTheScreenOneOrAllAtOnce()
        {
            OpenHeroScreen();
            HeroCardData one = null;
            int all = 0;
            _screen.OnServerUserHeroDataUpdated += d => one = d;
            _screen.OnServerUpdateAllHeroes += () => all++;
            _server.Receive("client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['swap']", "['peek','swap']") + "]}");
            Assert.Equal(new[] { "swap" }, one.userData.heroHand);
            Assert.Equal(new[] { "burn" }, _server.user.user.GetHeroData(2).heroHand);

            _server.Receive("client.user.heroes.info", Heroes("['swap']"));
            Assert.Equal(0, all);
            _server.Receive("client.user.heroes.info", Heroes("['peek']", false));
            Assert.Equal(1, all);
            Assert.False(_screen.GetHeroById(2).userData.isGetExpNextBattle);
            Assert.Equal(new[] { "peek" }, _screen.GetHeroById(1).userData.heroHand);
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

        /// <summary>The ability card window's info, as the deck window makes it (its buy goes to the screen data).</summary>
        private AbilityCardWindowInfo AbilityCard(string abilityId)
        {
            return AbilityCardWindowInfo.CreateDetailedView(_server.gameData.GetAbilityData(1, abilityId), _screen.GetHeroById(1).userData, null,
                a => _screen.InterfaceAbilityBuy(1, a.id), _server.user, _screen);
        }

        [Theory]
        [InlineData(1000, "wild", true, 0)]
        [InlineData(250, "wild", false, 650)]
        [InlineData(1000, "swap", false, 0)]
        public void AnAbilityIsBoughtForItsPriceUnlessItIsOpenOrTheMoneyIsShort(int soft, string ability, bool bought, int shortfall)
        {
            OpenHeroScreen(soft);
            Assert.Equal(bought, AbilityCard(ability).TryToBuy());
            Assert.Equal(shortfall, _server.needMoney.Select(m => m.value).SingleOrDefault());
            Assert.Equal(soft - (bought ? 900 : 0), _server.user.moneyController.money.GetValue(MoneyData.EType.soft));
            Assert.Equal(bought, _server.sentCommands.Contains("user.abilities.buy"));
            if (!bought)
                return;
            Variant buy = _server.LastData("user.abilities.buy");
            Assert.Equal(1, (int)buy["idHero"]);
            Assert.Equal("wild", (string)buy["idAbility"]);
            Assert.True(AbilityCard("wild").isOpened);
        }

        [Theory]
        [InlineData(100, true)]
        [InlineData(119, true)]
        [InlineData(81, true)]
        [InlineData(120, false)]
        [InlineData(0, false)]
        public void TheHeroThatJustGotItsDailyExpIsFound(int gained, bool found)
        {
            OpenHeroScreen();
            ExpAnimDataAnalyzer.InitHeroData(_server.user.user);
            _server.Receive("client.user.profile", HeroServer.Profile(exp: gained));
            _server.Receive("client.user.heroes.info", Heroes("['peek']", false));
            var anim = ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(_server.user.user, 100);
            Assert.Equal(found ? 2 : 0, anim == null ? 0 : anim.heroId);
            Assert.Null(ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(_server.user.user, 100));
        }
    }
}
