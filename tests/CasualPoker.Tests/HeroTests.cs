/*
 * Shared test infrastructure and tests for renaming, the tutorial start and the hero deck.
 * HeroServer is a TestServer with a user controller and the start data in wire format; Login
 * pushes heroes, capsules, settings and a profile in order. TestScene builds game components on
 * inactive objects, fills their serialized parts, and registers windows with WinManager.
 * TestGameView runs the real MainController over a scripted TestServer, whose replies table
 * answers each sent command with canned messages, and wires the tutor from a config written into
 * the engine's resource folder. The tests push messages, advance engine frames until a condition
 * holds, and then assert on the sent commands, the windows and the user state.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
using CasualPoker.View;
using CasualPoker.View.Permanent;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.SceneViews.Heroes.Cards;
using CasualPoker.View.SceneViews.Login;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using NorleTia.WinSystem;
using TinyJSON;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// The hero tests' server: joined to the BattleController as MainController joins it, with the user's controller
    /// on a money prediction whose money view keeps what was missing; the start data and profiles in the wire format.
    /// </summary>
    internal sealed class HeroServer : TestServer
    {
        /// <summary>
        /// Hero 1 owns peek, swap and wild, and hero 2 owns burn. Wild's buy price of 900 soft is
        /// what AnAbilityIsBoughtInItsCardWindowForItsPriceUnlessItIsOpen subtracts from the
        /// profile's 1000.
        /// </summary>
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

        /// <summary>
        /// countNameChangesMax 2 is rewritten by RenamesAreLimitedByTheServersMaximum.
        /// countGamesNameChange 3 matches AfterEnoughBattlesTheBattleButtonAsksForANameFirst, where
        /// 3 battles ask for a name and 2 do not.
        /// </summary>
        public const string SETTINGS = "{'tutorial':{'abilities':{}},'countGamesNameChange':3,'countNameChangesMax':2,'dayNextRemain':0}";

        public readonly UserController user;

        /// <summary>
        /// The base is built with join false, and JoinBattle runs only after the user controller
        /// exists.
        /// </summary>
        public HeroServer() : base(join: false)
        {
            user = new UserController(session, new MoneyPredictionController(this, null));
            JoinBattle();
        }

        /// <summary>
        /// The user id is always 10. A non-empty battle goes into gameId;
        /// AResumedTutorialBattleGoesOnAfterTheServersStep passes "b1" and expects the start to
        /// resume a battle. exp feeds the daily exp test.
        /// </summary>
        public static string Profile(string name = "Ann", int soft = 1000, int nameChanges = 0, int games = 0, int exp = 0, string battle = "")
        {
            return "{'id':10,'name':'" + name + "','token':'t1','heroId':1,'lang':'en','moneySoft':" + soft + ",'moneyDust':0,'countGames':" + games +
                   ",'countNameChanges':" + nameChanges + ",'idClan':0,'exp':" + exp + ",'gameId':'" + battle + "','registerSince':100}";
        }

        /// <summary>
        /// hand and opened are inserted unquoted, so they must already be JSON arrays such as
        /// "['peek']".
        /// </summary>
        public static string UserHero(int heroId, string hand, string opened, bool getExp = true)
        {
            return "{'heroId':" + heroId + ",'isGetExpNextBattle':" + (getExp ? "true" : "false") + ",'heroHand':" + hand + ",'openedCards':" + opened + "}";
        }

        /// <summary>The game data of the start (heroes, capsules, settings) and the user's first profile.</summary>
        public void Login(string profile = null, string settings = SETTINGS)
        {
            // RequestData runs first, then the game data and settings are pushed, and the profile
            // comes last.
            gameData.RequestData(true);
            Receive("client.game.heroes", HEROES);
            Receive("client.game.capsules", CAPSULES);
            Receive("client.settings.all", "{'settings':" + settings + "}");
            Receive("client.user.profile", profile ?? Profile());
        }

    }

    /// <summary>What a scene or prefab gives the game's components: blank parts for their serialized fields.</summary>
    internal static class TestScene
    {
        /// <summary>An object with the component and its parts; a window is registered with the window manager, as the scene's registrator does.</summary>
        public static T Object<T>(Action<T> prefabData = null, bool active = true) where T : Component
        {
            // The object stays inactive while its parts are filled, so Unity does not wake the
            // component with empty fields.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            if (typeof(BaseWindow).IsAssignableFrom(typeof(T)))
                go.AddComponent<UIPanel>();
            var c = go.AddComponent<T>();
            Launcher.Placeholders.Fill(c);
            // prefabData runs after the placeholders, so it can replace them, as NameWindow does
            // with the input's label.
            prefabData?.Invoke(c);
            var window = c as BaseWindow;
            if (window != null)
            {
                // Restarting and unregistering the window type first lets a new window replace any
                // earlier one of the same type. Windows stay inactive until WinManager shows them.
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
            EnterNameWindow window = TestScene.NameWindow();
            bool? done = null;
            // With the last argument true, the window opens without its cancel button, as asserted
            // below. ACancelledRenameSendsNothingAndClosesTheWindow passes false and uses the
            // cancel button.
            new UpdateUserName(ok => done = ok, window, _server.session, true).Run();
            Frames(10);
            Assert.True(WinManager.instance.IsWindowOpened(window.windowType));
            Assert.False(window.cancelButton.gameObject.activeSelf);

            // A name of only spaces shows the error and hides submit, and the flow does not
            // finish.
            window.userNameInput.value = "   ";
            EventDelegate.Execute(window.submitButton.onClick);
            Assert.True(window.badNameError.activeSelf);
            Assert.False(window.submitButton.gameObject.activeSelf);
            Assert.Null(done);

            window.userNameInput.value = " Bob ";
            // Changing the text brings submit back. Submitting " Bob " sends the trimmed "Bob" and
            // completes with true.
            EventDelegate.Execute(window.userNameInput.onChange);
            Assert.True(window.submitButton.gameObject.activeSelf);
            EventDelegate.Execute(window.userNameInput.onSubmit);
            Assert.True(done);
            Assert.Equal("Bob", (string)_server.LastData("user.updateName")["login"]);
            Frames(10);
            Assert.False(WinManager.instance.IsWindowOpened(window.windowType));

            // The rename only shows in the user data once the server's profile arrives with the
            // new name and one change used.
            _server.Receive("client.user.profile", HeroServer.Profile("Bob", nameChanges: 1));
            Assert.Equal("Bob", _server.user.playerData.name);
            Assert.Equal(1, _server.user.user.nameChangesCount);
        }

        [Fact]
        public void ACancelledRenameSendsNothingAndClosesTheWindow()
        {
            _server.Login();
            EnterNameWindow window = TestScene.NameWindow();
            bool? done = null;
            new UpdateUserName(ok => done = ok, window, _server.session, false).Run();
            Frames(10);
            window.userNameInput.value = "Late";
            // After cancel closes the window, a later submit neither completes the flow nor sends
            // user.updateName.
            EventDelegate.Execute(window.cancelButton.onClick);
            Frames(10);
            Assert.False(WinManager.instance.IsWindowOpened(window.windowType));
            EventDelegate.Execute(window.submitButton.onClick);
            Assert.Null(done);
            Assert.DoesNotContain("user.updateName", _server.sentCommands);
        }

        /// <summary>
        /// A rename is available while used &lt; max. With max 2, the second rename (used 1) is the
        /// last. A max of 0 never allows one.
        /// </summary>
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

    /// <summary>
    /// The game view and events as MainViewController.Init gives them to MainController: the saved token, the error,
    /// money and menu views and the permanent view's tutor (its config from the resources) as first battle logic.
    /// </summary>
    internal sealed class TestGameView : IGameView, IGameEvents, IDisposable
    {
        private readonly PrefsGameSaver _tokens = new PrefsGameSaver("ws://127.0.0.1:1/ws-game-api");
        private readonly ErrorView _errors = new ErrorView();
        private readonly DirectStartBattleView _direct = new DirectStartBattleView();
        private readonly MoneyView _money;
        private readonly PermanentViewManager _permanent = Launcher.Placeholders.CreatePermanentView();
        private PvpStartBattleView _pvp;
        public readonly MainController main;
        public readonly TutorController tutor;

        /// <summary>Starts the program's MainController over the server.</summary>
        public TestGameView(TestServer server)
        {
            // The saved token is what the start logs in with. Server() answers user.login.byToken
            // with the profile and the tutorial step.
            _tokens.SaveToken("t1");
            main = new MainController(this, this, server, new PingController());
            // The pvp start view is only created once the state reaches Init, since it needs
            // main's hero battle activity controller. Before that, pvpStartBattleView is null.
            main.OnGameStateChanged += state =>
            {
                if (state == EGameState.Init)
                    _pvp = new PvpStartBattleView(new TutorBattleStartController(main.heroBattleActivityController));
            };
            // The money view is built on main and the permanent view's hint manager, and joined to
            // main's dispatchers before Init.
            _money = new MoneyView(main, _permanent.hintManager);
            main.AddDispatcherHolder(_money);
            _permanent.Init(main.pingController);
            tutor = _permanent.tutorController;
            // The tutor is initialized before main.Init, because it is the first battle logic that
            // the start reads.
            tutor.Init(main, _permanent.backButtonController, _permanent.pokerWinManager, _permanent.tutorHighlightedObjects);
            main.Init();
        }

        /// <summary>
        /// As the program's quit (MainViewController.ApplicationQuitHandler) after a restart's clean-up: the controller
        /// stops its timers, the tutor drops the static UI events its scenarios listen to and the permanent view closes
        /// the windows, before the engine is cleared.
        /// </summary>
        public void Dispose()
        {
            // The controller is disposed before the tutor and the permanent view are restarted.
            main.Dispose();
            tutor.Restart();
            _permanent.Restart();
        }

        /// <summary>What the server answers from the start to the menu; the login carries the tutorial step.</summary>
        public static TestServer Server(string step = "B3", string profile = null)
        {
            // Each command maps to a list of alternating message names and payloads that the
            // server answers with. Reply prefixes "client." to the command's name.
            var replies = new Dictionary<string, string[]>();
            void Reply(string cmd, string data) => replies[cmd] = new[] { "client." + cmd, data };
            Reply("session.start", "{'sid':'s1'}");
            Reply("user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['peek']", "['peek']") + "]}");
            Reply("user.events", "{'listType':'all','events':{}}");
            Reply("bank.cards", "{'list':[]}");
            Reply("user.promos", "{'list':[]}");
            // hero 1 has fought: a rating request is not asked about the tutorial first
            Reply("user.option.getAll", "{'list':[{'key':'play_battle_hero_1','value':'1'}]}");
            Reply("rewardSequence.configuration", "{'rewards':[],'nextExp':{'epic':0,'capsule1':0,'capsule2':0}}");
            Reply("user.league.info", "{'idLeague':1,'timeRemain':1000,'idLeagueStarted':5,'leaguesStats':[]}");
            Reply("user.league.lobby", "{'idLeagueStarted':5,'users':[]}");
            Reply("user.quests.all", "{'timeRemainChange':0,'timeRemainNew':0,'maxQuests':3,'quests':[]}");
            Reply("game.heroes", HeroServer.HEROES);
            Reply("game.arenas", "{'list':[{'id':1,'title':'V','type':'pvp_rating','isVisible':1,'buyIn':{'type':'soft','value':50},'battlePrize':{'type':'soft','value':100}}]}");
            Reply("game.capsules", HeroServer.CAPSULES);
            Reply("game.leagues", "{'list':[{'id':1,'type':'Beginner','order':1,'title':'B','duration':604800,'placesUp':3,'placesDown':0,'heroDailyExp':100,'capsuleDailySoft':50,'rewards':[{'from':1,'to':3,'reward':[]}]}]}");
            // These commands are answered under another message name, so they are set directly
            // instead of through Reply.
            replies["news.get"] = new[] { "client.news.all", "{'list':[]}" };
            replies["settings.get"] = new[] { "client.settings.all", "{'settings':" + HeroServer.SETTINGS + "}" };
            // The login answers with two messages: the profile, then the tutorial step that
            // decides between a new tutorial battle, a resumed one or the menu.
            replies["user.login.byToken"] = new[] { "client.user.profile", profile ?? HeroServer.Profile(), "client.user.tutorialInfo", "{'step':'" + step + "'}" };
            return new TestServer(bare: true) { replies = replies };
        }

        /// <summary>
        /// The name provider can be set, so a test can plug in the name window after the start has
        /// reached the menu.
        /// </summary>
        public INameProvider nameProvider { get; set; }
        public ITokenSaver tokenSaver => _tokens;
        public IFirstBattleLogic firstBattleLogic => tutor;
        public IDirectStartBattleView directStartBattleView => _direct;
        public IPvpStartBattleView pvpStartBattleView => _pvp;
        public IMainLoader mainLoader => null;
        public IErrorView errorView => _errors;
        public IMoneyView moneyView => _money;
        public INewsView newsView => null;
        public ILocalizationController localizationController => null;
        public IOldUserView oldUserView { get; } = new MockOldUserView();
        public string defaultLang => "en";
        public event Action OnClearData, OnRestartRequested, OnFinishBattle;
    }

    public class TutorTests : EngineScope
    {
        /// <summary>
        /// The scenario rewinds to the server's step and then runs three delays, each tied to a
        /// server step. From START all of B1, B2, B3 are sent; from B1 only B2, B3; from B2 or B3
        /// only B3.
        /// </summary>
        private const string BATTLE_TUTOR = "{'tutors':[{'type':'tutor_battle','priority':1,'canSendTutorSteps':true,'commandsJson':[" +
            "{'type':'rewindToServerStep','data':{}},{'type':'delay','data':{'delay':0.2,'serverStep':'B1'}}," +
            "{'type':'delay','data':{'delay':0.2,'serverStep':'B2'}},{'type':'delay','data':{'delay':0.2,'serverStep':'B3'}}]}],'macros':{}}";

        /// <summary>
        /// The name scenario swaps in the mock game view, waits for a real battle request, then
        /// asks for a name before letting the request through.
        /// </summary>
        private const string NAME_TUTOR = "{'tutors':[{'type':'tutor_enterName','priority':2,'commandsJson':[" +
            "{'type':'activateMockGameView','data':{}},{'type':'setGameViewState','data':{'state':'WaitForRealBattle'}}," +
            "{'type':'enterNameAndRequestBattle','data':{}}]}],'macros':{}}";

        private TestGameView _view;

        /// <summary>The program's start with the tutor's config in the engine's resources, as the permanent view's prefab has it.</summary>
        private MainController Start(TestServer server, string config)
        {
            // The config is written to Resources under the engine's data path, with single quotes
            // turned into double ones so it is valid JSON. The environment variable points the
            // engine's Resources at that folder.
            string resources = Directory.CreateDirectory(Path.Combine(dataPath, "Resources")).FullName;
            File.WriteAllText(Path.Combine(resources, "TutorConfig.json"), config.Replace('\'', '"'));
            Environment.SetEnvironmentVariable(Resources.PATH_ENV, resources);
            _view = new TestGameView(server);
            return _view.main;
        }

        public override void Dispose()
        {
            // The view is disposed before the resource path is cleared, then the engine scope
            // ends.
            _view?.Dispose();
            Environment.SetEnvironmentVariable(Resources.PATH_ENV, null);
            base.Dispose();
        }

        private void BattleStartsAndTutorialStepsAreSent(TestServer server, string steps)
        {
            // The battle start lists user 10 against a bot. The test waits until the tutorial is
            // marked done with user.option.set (tutor_battle = "1"), then checks every step sent
            // before it.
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
            // Step START makes a new user, whose first request is a tutorial game with arena 0.
            TestServer server = TestGameView.Server("START");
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
            // A profile with a gameId resumes that battle, and the steps go on from the step the
            // server gave.
            TestServer server = TestGameView.Server(step, HeroServer.Profile(battle: "b1"));
            MainController main = Start(server, BATTLE_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.ResumeBattle));
            BattleStartsAndTutorialStepsAreSent(server, steps);
        }

        [Fact]
        public void AScenarioWhoseMacrosStepHasNoArgumentsRunsTheMacrosSteps()
        {
            // The macro has empty arguments, and inserting it still runs its two delays, so the
            // steps are the same as in BATTLE_TUTOR.
            const string config = "{'tutors':[{'type':'tutor_battle','priority':1,'canSendTutorSteps':true,'commandsJson':[" +
                "{'type':'rewindToServerStep','data':{}},{'type':'delay','data':{'delay':0.2,'serverStep':'B1'}}," +
                "{'type':'insertMacrosCommands','data':{'macrosName':'two'}}]}]," +
                "'macros':{'two':{'arguments':{},'commands':[{'type':'delay','data':{'delay':0.2,'serverStep':'B2'}}," +
                "{'type':'delay','data':{'delay':0.2,'serverStep':'B3'}}]}}}";
            TestServer server = TestGameView.Server("START");
            MainController main = Start(server, config);
            Assert.True(FramesUntil(() => main.gameState == EGameState.StartFirstBattle));
            BattleStartsAndTutorialStepsAreSent(server, "B1,B2,B3");
        }

        [Fact]
        public void AProfilePushedWhileTheStartLoadsTheUserDataKeepsTheUsersHeroes()
        {
            TestServer server = TestGameView.Server();
            // A profile pushed right after the heroes answer, during the start, changes the money
            // to 700 but keeps the hero hand already loaded.
            server.replies["user.heroes.info"] = server.replies["user.heroes.info"]
                .Concat(new[] { "client.user.profile", HeroServer.Profile(soft: 700) }).ToArray();
            MainController main = Start(server, BATTLE_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.MainMenu), "state: " + main.gameState);
            Assert.Equal(new[] { "peek" }, main.userController.user.GetHeroData(1).heroHand);
            Assert.Equal(700, main.userController.moneyController.money.GetValue(MoneyData.EType.soft));
        }

        [Theory]
        [InlineData(3, 0, true)]
        [InlineData(5, 0, true)]
        [InlineData(2, 0, false)]
        [InlineData(3, 1, false)]
        public void AfterEnoughBattlesTheBattleButtonAsksForANameFirst(int battles, int nameChanges, bool asked)
        {
            // Three or more battles with no rename yet ask for a name. Two battles, or a rename
            // already used, let the request go out directly.
            TestServer server = TestGameView.Server("B3", HeroServer.Profile(games: battles, nameChanges: nameChanges));
            MainController main = Start(server, NAME_TUTOR);
            Assert.True(FramesUntil(() => main.gameState == EGameState.MainMenu));
            Assert.DoesNotContain("game.start.pvp.request", server.sentCommands);
            Frames(2);
            // The name window is created and plugged in only after the menu is reached and two
            // frames have passed.
            EnterNameWindow window = TestScene.NameWindow();
            _view.nameProvider = window;

            // the arena screen's battle button (PvpScreen.OnStartBattleEvent)
            UIGameEvents.SendBattleButtonClick();
            // A rating battle in arena 1 is requested. When a name is asked for, the request is
            // held back until the name is submitted.
            main.gameView.pvpStartBattleView.RequestPvpBattle(EBattleMode.Rating, main.gameDataController, main.userController.user, 1);
            Frames(10);
            Assert.Equal(asked, WinManager.instance.IsWindowOpened(window.windowType));
            Assert.Equal(asked ? 0 : 1, server.AllSent("game.start.pvp.request").Count);
            if (!asked)
                return;

            window.userNameInput.value = "Bob";
            EventDelegate.Execute(window.submitButton.onClick);
            Assert.Equal("Bob", (string)server.LastData("user.updateName")["login"]);
            // After the name is sent, exactly one pvp request goes out, the scenario is marked
            // done, and the view built for the test is still main's game view.
            Variant request = Assert.Single(server.AllSent("game.start.pvp.request"))["data"];
            Assert.Equal("pvp_rating", (string)request["gameType"]);
            Assert.Equal(1, (int)request["idArena"]);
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
            // Hero 1 has peek and swap open with the given hand. Hero 2 has only burn, and getExp2
            // sets its isGetExpNextBattle flag.
            return "{'list':[" + HeroServer.UserHero(1, hand1, "['peek','swap']") + "," + HeroServer.UserHero(2, "['burn']", "['burn']", getExp2) + "]}";
        }

        /// <summary>Logs in, receives the user's heroes and builds the hero screen data joined as PvpScreen joins it.</summary>
        private void OpenHeroScreen(int soft = 1000)
        {
            _server.Login(HeroServer.Profile(soft: soft));
            _server.Receive("client.user.heroes.info", Heroes());
            UserController uc = _server.user;
            // The screen data is built from the user's heroes after they arrive. Its interface
            // events go to the user controller, and the controller's server updates come back to
            // the screen.
            _screen = new HeroScreenData(uc.user.heroes.Select(h => new HeroCardData(h, _server.gameData)).ToList(), _server.gameData);
            _screen.OnInterfaceHeroHandUpdate += uc.UpdateHeroHand;
            _screen.OnInterfaceAbilityBuy += uc.BuyAbility;
            uc.OnOneHeroUpdated += _screen.ServerUpdateHero;
            uc.OnUserHeroesUpdated += () => _screen.ServerUpdateHeroes(uc.user.heroes);
        }

        /// <summary>The deck window of the menu scene (its hand's card prefab is a draggable card), shown for hero 1.</summary>
        private AllAbilitiesWindow OpenDeckWindow()
        {
            // The card is created inactive, so it acts as a prefab for the hand to copy.
            var card = TestScene.Object<DragAbilityCard>(null, false);
            var window = TestScene.Object<AllAbilitiesWindow>(w =>
            {
                // Through reflection, the hand's private card prefab is set to the draggable card.
                // Each grid gets 4 per line, each scroll view gets a panel, and each ability icon
                // gets its atlas component.
                typeof(BaseAbilitiesContainer).GetField("_cardPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(w.hand, card);
                foreach (var grid in w.GetComponentsInChildren<UIGrid>(true))
                    grid.maxPerLine = 4;
                foreach (var scroll in w.GetComponentsInChildren<UIScrollView>(true))
                    scroll.gameObject.AddComponent<UIPanel>();
                foreach (var icon in w.GetComponentsInChildren<ExtShaderUISprite>(true).Concat(card.GetComponentsInChildren<ExtShaderUISprite>(true)))
                    if (icon.name == "_abilityIcon")
                        icon.gameObject.AddComponent<CasualPoker.View.UIIcons.UIIconAtlasAbility>();
            });
            WinManager.instance.ShowWindow(new AllAbilitiesWindowInfo(_screen, _server.user, TestScene.Object<HintManager>(), _screen.allHeroes[1]));
            Frames(10);
            return window;
        }

        [Fact]
        public void ACardSwappedIntoTheDeckInTheDeckWindowIsSaved()
        {
            OpenHeroScreen();
            var window = OpenDeckWindow();
            var storage = (GridAbilitiesStorage)window.storage;
            Assert.NotNull(window.hand.GetCard("peek"));
            Assert.Null(window.hand.GetCard("swap"));

            // A long press on swap in the storage, then a click on peek in the hand, swaps the
            // two. The hand saved for hero 1 becomes ["swap"].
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
            // A list with only hero 1 updates that hero alone through OnServerUserHeroDataUpdated.
            // Hero 2 keeps burn.
            _server.Receive("client.user.heroes.info", "{'list':[" + HeroServer.UserHero(1, "['swap']", "['peek','swap']") + "]}");
            Assert.Equal(new[] { "swap" }, one.userData.heroHand);
            Assert.Equal(new[] { "burn" }, _server.user.user.GetHeroData(2).heroHand);

            // This full list matches what is already held, so no all-heroes update fires. The next
            // list changes hero 1's hand and hero 2's exp flag and fires it once.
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
            // The current hero changes at once, without waiting for an answer, and the server is
            // told for the rating game type.
            _server.user.SetHero(2);
            Assert.Equal(2, _server.user.user.currentHero.heroId);
            Variant set = _server.LastData("user.heroes.setCurrent");
            Assert.Equal(2, (int)set["idHero"]);
            Assert.Equal("pvp_rating", (string)set["gameType"]);
        }

        [Theory]
        [InlineData("wild", true)]
        [InlineData("swap", false)]
        public void AnAbilityIsBoughtInItsCardWindowForItsPriceUnlessItIsOpen(string ability, bool bought)
        {
            OpenHeroScreen();
            var storage = (GridAbilitiesStorage)OpenDeckWindow().storage;
            // Shows of the AbilityCardInfo window are recorded, so the window info the card opens
            // can be taken and used directly.
            var cardWindow = RecordingWindow.Register(EWindowType.AbilityCardInfo);
            // a click on the card in the deck window opens its card window, whose buy button calls TryToBuy
            AbilityCard card = storage.GetCard(ability);
            card.GetComponentInChildren<UIEventListener>(true).onClick(card.gameObject);
            var info = (AbilityCardWindowInfo)Assert.Single(cardWindow.shown);
            // Wild is not open, so buying it takes 900 from 1000 and sends the buy. Swap is
            // already open, so TryToBuy fails and nothing changes.
            Assert.Equal(bought, info.TryToBuy());
            Assert.Equal(1000 - (bought ? 900 : 0), _server.user.moneyController.money.GetValue(MoneyData.EType.soft));
            Assert.Equal(bought, _server.sentCommands.Contains("user.abilities.buy"));
            if (!bought)
                return;
            Variant buy = _server.LastData("user.abilities.buy");
            Assert.Equal(1, (int)buy["idHero"]);
            Assert.Equal("wild", (string)buy["idAbility"]);
            Assert.True(info.isOpened);
        }

        /// <summary>
        /// With a daily exp of 100, gains of 81, 100 and 119 find a hero while 0 and 120 do not.
        /// The hero found is hero 2, whose getExp flag turned false.
        /// </summary>
        [Theory]
        [InlineData(100, true)]
        [InlineData(119, true)]
        [InlineData(81, true)]
        [InlineData(120, false)]
        [InlineData(0, false)]
        public void TheHeroThatJustGotItsDailyExpIsFound(int gained, bool found)
        {
            OpenHeroScreen();
            // The user's hero data is captured before the profile and heroes change, so the check
            // can compare against it.
            ExpAnimDataAnalyzer.InitHeroData(_server.user.user);
            _server.Receive("client.user.profile", HeroServer.Profile(exp: gained));
            _server.Receive("client.user.heroes.info", Heroes("['peek']", false));
            var anim = ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(_server.user.user, 100);
            Assert.Equal(found ? 2 : 0, anim == null ? 0 : anim.heroId);
            // The first check saves the data, so an immediate second check finds nothing.
            Assert.Null(ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(_server.user.user, 100));
        }
    }
}
