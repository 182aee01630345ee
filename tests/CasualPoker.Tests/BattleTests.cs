/*
 * Tests the battle flow against a scripted server. BattleServer feeds wire-format messages into
 * the battle controller and records every command the client sends. Each test drives a menu state,
 * a start view, the request sender or the scene's response handler, then checks the controller's
 * state, its events and the outgoing commands. Battle messages passed to Receive are only queued;
 * they take effect when HandleNextResponse runs, and Play drains that queue at once.
 * StartController builds the user controller once per test and a new MainMenuState on each call,
 * and records in _startResult whether that menu ended in a battle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Controllers.States.GameStart;
using CasualPoker.Logic.Controllers.Timing;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Actions;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.FriendBattle;
using CasualPoker.View.Windows.LookingForOpponent;
using CasualPoker.View.Windows.Modal;
using NorleTia.WinSystem;
using TinyJSON;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// The battle tests' server: joined to the BattleController as MainController and InitState join them, with the
    /// user as ME, the program's RequestSender on it, and the heroes and battle states in the wire format.
    /// </summary>
    internal sealed class BattleServer : TestServer
    {
        /// <summary>
        /// The player ids used in every message. StartBattle and State write them as the literals
        /// 10 and 20, so changing a constant means changing those strings as well.
        /// </summary>
        public const int ME = 10, RIVAL = 20;

        /// <summary>
        /// Two heroes: hero 1 has two abilities and hero 2 has one. Each ability has a mana price
        /// to use it and a soft-money price to buy it.
        /// </summary>
        public const string HEROES = "{'list':[{'id':1,'abilities':[" +
            "{'id':'peek','usePrice':{'type':'mana','value':1},'buyPrice':{'type':'soft','value':100}},{'id':'swap','usePrice':{'type':'mana','value':2},'buyPrice':{'type':'soft','value':300}}]}," +
            "{'id':2,'abilities':[{'id':'burn','usePrice':{'type':'mana','value':2},'buyPrice':{'type':'soft','value':200}}]}]}";

        /// <summary>
        /// Sends the user's battle actions through the session for the joined battle. The
        /// constructor builds it only after the current user id is set.
        /// </summary>
        public readonly RequestSender requests;

        /// <summary>
        /// The base is told not to join, so this constructor joins the battle itself and sets ME
        /// before it creates the RequestSender.
        /// </summary>
        public BattleServer() : base(join: false)
        {
            JoinBattle();
            battle.SetCurrentUserId(ME);
            requests = new RequestSender(session, battle);
        }

        /// <summary>Receives a battle message and lets the controller handle all queued ones, as BattleSceneResponseHandler does.</summary>
        public void Play(string cmd, string data)
        {
            // Receive only queues a battle message. The loop applies it and anything queued behind
            // it, so after Play the controller has no pending responses.
            Receive(cmd, data);
            while (battle.hasResponses)
                battle.HandleNextResponse();
        }

        public void LoadHeroes()
        {
            // The data request goes out before the heroes message arrives, so that message comes
            // after a request as a reply would.
            gameData.RequestData(true);
            Receive("client.game.heroes", HEROES);
        }

        public void StartBattle()
        {
            // Battle b1 with internal id 7: ME plays hero 1 and RIVAL plays hero 2.
            // ANewRoundSnapshot... checks the 7 through lastBattleInternalId.
            Receive("client.game.start.ok", "{'id':'b1','idInternal':7,'players':[{'id':10,'name':'me','hero':{'id':1}},{'id':20,'name':'rival','hero':{'id':2}}]}");
        }

        /// <summary>
        /// A full snapshot: bank 30, ME as dealer, blinds 10 and 20, round 3. The user holds AS and
        /// KD with cash 990, mana 2 and bet 10; the rival has cash 980, bet 20 and no visible
        /// cards. board is inserted as a raw JSON array, and extraMe is appended inside the user's
        /// object, so it must begin with a comma.
        /// </summary>
        public static string State(string state, string board = "[]", string extraMe = "")
        {
            return "{'id':'b1','type':'pvp_rating','arenaId':'2','timeStart':'2026-01-01T12:00:00+00:00','timeActionLast':'2026-01-01T12:00:05+00:00'," +
                   "'bank':30,'dealerId':10,'blindSmall':10,'blindBig':20,'round':3,'state':'" + state + "','cards':" + board + ",'players':[" +
                   "{'id':10,'name':'me','cash':990,'mana':2,'bets':10,'hero':{'id':1},'cards':[{'card':'AS','position':0},{'card':'KD','position':1}],'stateNet':'online','stateGame':'current'" + extraMe + "}," +
                   "{'id':20,'name':'rival','cash':980,'mana':1,'bets':20,'hero':{'id':2},'cards':[],'stateNet':'online','stateGame':'wait'}]}";
        }

        /// <summary>
        /// One card at a hand or board position, in the format that deals and stage messages use.
        /// </summary>
        public static string Card(string name, int position) => "{'card':'" + name + "','position':" + position + "}";
    }

    public class BattleTests : EngineScope
    {
        private readonly BattleServer _server = new BattleServer();
        private readonly Game _game = new Game();
        private UserController _user;
        /// <summary>
        /// Null while the menu is still running. True when the menu ended by starting a battle,
        /// false when it ended any other way.
        /// </summary>
        private bool? _startResult;

        /// <summary>The game view and events as MainController sees them, with the menu's views that MainViewController makes.</summary>
        private sealed class Game : IGameView, IGameEvents
        {
            /// <summary>
            /// FinishBattle raises OnFinishBattle directly, so the tests end a battle from the view
            /// side through this event.
            /// </summary>
            public event Action OnClearData, OnRestartRequested, OnFinishBattle;
            /// <summary>
            /// Set by StartController, because it needs the UserController built there.
            /// </summary>
            public PvpStartBattleView pvp;
            public readonly DirectStartBattleView direct = new DirectStartBattleView();
            public void FinishBattle() { OnFinishBattle(); }
            public IDirectStartBattleView directStartBattleView => direct;
            public IPvpStartBattleView pvpStartBattleView => pvp;
            /// <summary>
            /// The remaining views are null; only the two start views, the events and the language
            /// are available to the states.
            /// </summary>
            public INameProvider nameProvider => null;
            public ITokenSaver tokenSaver => null;
            public IFirstBattleLogic firstBattleLogic => null;
            public IMainLoader mainLoader => null;
            public IErrorView errorView => null;
            public Logic.Controllers.Money.IMoneyView moneyView => null;
            public Logic.Controllers.News.INewsView newsView => null;
            public Logic.Controllers.Localization.ILocalizationController localizationController => null;
            public Logic.Controllers.OldUser.IOldUserView oldUserView => null;
            public string defaultLang => "en";
        }

        /// <summary>
        /// The main menu state, as MainController.SetMenuState runs it after the login (the user's profile and options);
        /// _startResult is set when it ends in a battle.
        /// </summary>
        private MainMenuState StartController()
        {
            // The user controller, the profile, the options and the pvp view are built once per
            // test. A second menu therefore keeps the same user and the same saved options.
            if (_user == null)
            {
                _user = new UserController(_server.session, new MoneyPredictionController(_server, null));
                _server.Receive("client.user.profile", HeroServer.Profile());
                _server.Receive("client.user.option.getAll", "{'list':[]}");
                _game.pvp = new PvpStartBattleView(new TutorBattleStartController(new HeroBattleActivityController(_server.battle, _user)));
            }
            // Reset so that each menu reports only its own outcome.
            _startResult = null;
            // The callback reads menu.executeResult, so the variable is declared before the lambda
            // captures it. The callback gives true only when the state ends ok with the
            // StartBattle result.
            MainMenuState menu = null;
            menu = new MainMenuState(ok => _startResult = ok && menu.executeResult == MainMenuState.EResult.StartBattle,
                _game, _game, _server.session, _server.battle, BattleServer.ME);
            menu.Run();
            return menu;
        }

        /// <summary>
        /// Asks the window manager whether a window of this window's type is open.
        /// </summary>
        private static bool Opened(BaseWindow window) => WinManager.instance.IsWindowOpened(window.windowType);

        [Fact]
        public void ARatingRequestAsksForTheTutorialOnceThenSearchesUntilCancelledOrTheOpponentIsShown()
        {
            // Both recorders capture what each window is shown with, so the test can call the
            // buttons' callbacks directly.
            var question = RecordingWindow.Register(EWindowType.InfoWindow);
            var search = RecordingWindow.Register(EWindowType.LookingForOpponent);
            StartController();
            User user = _user.user;

            // the arena screen's battle button (PvpScreen.OnStartBattleEvent); the hero has not fought yet
            _game.pvp.RequestPvpBattle(EBattleMode.Rating, _server.gameData, user, 3);
            // The first request for a hero that has not fought shows the question instead of
            // sending a request.
            Assert.DoesNotContain("game.start.pvp.request", _server.sentCommands);
            // the question's first button, "battle": a modal's button closes it, then runs its callback (ModalButton.OnButtonClick)
            question.Close();
            ((ModalInfo)Assert.Single(question.shown)).data.buttons[0].callback();
            // Answering saves the option play_battle_hero_1, then sends the request with the
            // rating game type and arena 3.
            Assert.Equal("play_battle_hero_1", (string)_server.LastData("user.option.set")["key"]);
            Variant request = _server.LastData("game.start.pvp.request");
            Assert.Equal("pvp_rating", (string)request["gameType"]);
            Assert.Equal(3, (int)request["idArena"]);

            // the search window's cancel button
            ((LookingForOpponentInfo)search.shown.Last()).CallCancelCallback();
            // Cancel sends the cancel command and closes the search window.
            Assert.Equal("game.start.pvp.cancel", _server.sentCommands.Last());
            Assert.False(Opened(search));

            _game.pvp.RequestPvpBattle(EBattleMode.Rating, _server.gameData, user, 3);
            // The question is still recorded only once: the option saved earlier keeps it from
            // being asked again for hero 1.
            Assert.Single(question.shown);
            var searching = (LookingForOpponentInfo)search.shown.Last();
            // A start message during the search puts the opponent into the window but leaves the
            // menu running. Only the animation's end event finishes the menu.
            _server.StartBattle();
            Assert.Equal(BattleServer.RIVAL, searching.opponent.id);
            Assert.Null(_startResult);
            // the window's event at the end of the opponent-found animation
            searching.CallOpponentShowComplete();
            Assert.True(_startResult);
            Assert.False(Opened(search));
        }

        [Fact]
        public void TheArenaOfTheLastStartedBattleIsRememberedForItsUserOnly()
        {
            // The saved arena index is keyed by user id. User 42 reads back its 3, while user 7
            // gets the default 0.
            new CasualPoker.View.Pvp.PvpBuyinSaver(42).SaveIndex(3);
            Assert.Equal(3, new CasualPoker.View.Pvp.PvpBuyinSaver(42).GetSavedBuyinIndex());
            Assert.Equal(0, new CasualPoker.View.Pvp.PvpBuyinSaver(7).GetSavedBuyinIndex());
        }

        [Fact]
        public void AfterABattleTheNextMenuTakesAChallengeAndItsWindowAcceptsIt()
        {
            // The incoming-challenge window object from the test scene; it opens when a challenge
            // arrives.
            var incoming = TestScene.Object<BattleIncomingRequestWindow>();
            StartController();
            // a battle that starts without a request from this menu also leaves the menu
            _server.StartBattle();
            Assert.True(_startResult);

            bool? battleOver = null;
            // The battle state ends ok once the view's finish event fires, after a last action
            // message.
            new BattleState(ok => battleOver = ok, _game).Run();
            _server.Receive("client.game.action.userCheck", "{'userId':'20'}");
            _game.FinishBattle();
            Assert.True(battleOver);
            // as MainController.OnBattleFinished: nothing queued of the old battle is applied later
            _server.battle.Reset();
            Assert.False(_server.battle.hasResponses || _server.battle.isBattleInProgress);

            // A second menu on the same user controller, after the reset.
            StartController();
            // A challenge from player 30 opens the incoming window, which shows the challenger's
            // name.
            _server.Receive("client.game.start.user.request", "{'opponent':{'id':30,'name':'friend'}}");
            Assert.True(Opened(incoming));
            Assert.Equal("friend", incoming.GetComponentInChildren<UILabel>(true).text);
            // Accepting sends the confirm with the challenger's id.
            incoming.AcceptRequest();
            Assert.Equal(30, (int)_server.LastData("game.start.user.confirm")["opponentId"]);
            // the end event of the window's hide clip
            incoming.OnShowHideAnimationComplete();
            Assert.False(Opened(incoming));
            _server.StartBattle();
            Assert.True(_startResult);
            // No error was recorded over both menus and the battle.
            Assert.Empty(_server.errors);
        }

        [Fact]
        public void AHandIsPlayedFromTheDealToTheShowdownAndTheBattleEnds()
        {
            var s = _server;
            s.StartBattle();
            // The state snapshot is queued, so the battle has no user until the response is
            // handled.
            s.Receive("client.game.state", BattleServer.State("preflop"));
            // state changes only when the queued response is handled
            Assert.Null(s.battle.user);
            s.battle.HandleNextResponse();
            Assert.Equal(EBattleState.Preflop, s.battle.battleState);
            Assert.Equal(990, s.battle.user.cash);
            Assert.Equal(BattleServer.RIVAL, s.battle.rival.id);
            Assert.Equal(30, s.battle.bank);

            // ME may call 10, raise between 40 and 990, or fold. This message makes it the user's
            // turn.
            s.Play("client.game.action.doActionPoker", "{'userId':'10','actions':[{'name':'userCall','amount':10},{'name':'userRaise','min':40,'max':990},{'name':'userFold'}]}");
            Assert.True(s.battle.isUsersTurn);

            // The call is sent with the game id b1 taken from the start message.
            s.requests.SendCallAction();
            Assert.Equal("b1", (string)s.LastData("game.action.call")["gameId"]);

            var actions = new List<string>();
            // Records each later action as id:type:amount, to compare with the expected order at
            // the showdown.
            s.battle.OnPokerAction += (id, amount, type) => actions.Add(id + ":" + type + ":" + amount);
            // The amount is the player's new total bet, not an addition: the bet goes from 10 to
            // 20, not to 30, and cash is replaced by userCash.
            s.Play("client.game.action.userCall", "{'userId':'10','amount':'20','userCash':'980'}");
            Assert.Equal(20, s.battle.user.bet);
            Assert.Equal(980, s.battle.user.cash);
            // Actions offered to RIVAL end the user's turn.
            s.Play("client.game.action.doActionPoker", "{'userId':'20','actions':[{'name':'userCheck'}]}");
            Assert.False(s.battle.isUsersTurn);
            s.Play("client.game.action.userCheck", "{'userId':'20'}");

            int stages = 0;
            // Counts the deal stages; flop, turn, river and showdown give 4.
            s.battle.OnAfterDealStageChange += () => stages++;
            // The flop clears the bets (the user's 20 becomes 0) and puts three cards at board
            // positions 0 to 2.
            s.Play("client.game.action.stateFlop", "{'bank':40,'blindSmall':10,'blindBig':20,'card1':" + BattleServer.Card("2H", 0) + ",'card2':" + BattleServer.Card("7C", 1) + ",'card3':" + BattleServer.Card("9D", 2) + "}");
            Assert.Equal(EBattleState.Flop, s.battle.battleState);
            Assert.Equal(0, s.battle.user.bet);
            Assert.Equal(3, s.battle.boardCards.Count);

            // A raise is sent with its amount as given.
            s.requests.SendRaiseAction(60);
            Assert.Equal(60, (int)s.LastData("game.action.raise")["amount"]);
            s.Play("client.game.action.userRaise", "{'userId':'10','amount':'60','userCash':'920'}");
            // An all-in sets the rival's bet to the whole amount, 960.
            s.Play("client.game.action.userAllin", "{'userId':'20','amount':'960','userCash':'0'}");
            Assert.Equal(960, s.battle.rival.bet);
            s.Play("client.game.action.userFold", "{'userId':'10'}");

            // Turn and river add cards at positions 3 and 4, giving five board cards.
            s.Play("client.game.action.stateTurn", "{'bank':1060,'blindSmall':10,'blindBig':20,'card':" + BattleServer.Card("JS", 3) + "}");
            s.Play("client.game.action.stateRiver", "{'bank':1060,'blindSmall':10,'blindBig':20,'card':" + BattleServer.Card("QS", 4) + "}");
            Assert.Equal(EBattleState.River, s.battle.battleState);
            Assert.Equal(5, s.battle.boardCards.Count);
            // The showdown sets the bank to 1100 and reveals the rival's cards by position.
            s.Play("client.game.action.stateShowdown", "{'bank':1100,'cards':{'board':[],'users':{'20':[" + BattleServer.Card("2C", 0) + "," + BattleServer.Card("3C", 1) + "]}}}");
            Assert.Equal(EBattleState.Showdown, s.battle.battleState);
            Assert.Equal(1100, s.battle.bank);
            Assert.Equal("3C", s.battle.rival.cards[1].card.strName);
            Assert.Equal(4, stages);
            // Actions are reported in the order received; check and fold carry amount 0.
            Assert.Equal(new[] { "10:Call:20", "20:Check:0", "10:Raise:60", "20:AllIn:960", "10:Fold:0" }, actions);

            FinishRoundData round = null;
            s.battle.OnRoundFinished += d => round = d;
            // The round's winners are passed to OnRoundFinished as ids parsed from the message's
            // strings.
            s.Play("client.game.action.roundFinish", "{'winType':'fold','winners':[{'id':'20','prize':'1100'}],'board':[]}");
            Assert.Equal(20, round.winners[0].id);

            FinishBattleData finish = null;
            s.battle.OnBattleFinished += d => finish = d;
            // The finish marks the battle finished as soon as it is received. OnBattleFinished and
            // the Completed state only follow once the response is handled.
            s.Receive("client.game.finish", "{'winnerId':20,'moneySoft':-100,'battlePrice':100}");
            Assert.True(s.battle.isCurrentBattleFinished);
            Assert.Null(finish);
            s.battle.HandleNextResponse();
            Assert.Equal(20, finish.winnerId);
            Assert.Equal(EBattleState.Completed, s.battle.battleState);
            Assert.Empty(s.errors);
        }

        [Fact]
        public void ANewRoundSnapshotRaisesNewRoundAndAStateSnapshotRaisesStateUpdated()
        {
            var s = _server;
            var events = new List<string>();
            s.battle.OnNewRound += () => events.Add("round");
            s.battle.OnGlobalStateUpdated += () => events.Add("state");
            s.StartBattle();
            // A roundNew snapshot raises only OnNewRound, and a state snapshot raises only
            // OnGlobalStateUpdated, so the events list has one entry each.
            s.Play("client.game.action.roundNew", BattleServer.State("beforedeal"));
            s.Play("client.game.state", BattleServer.State("flop", "[" + BattleServer.Card("2H", 0) + "]"));
            Assert.Equal(new[] { "round", "state" }, events);
            Assert.Equal(EBattleState.Flop, s.battle.battleState);
            // The snapshot's board replaces the board, leaving a single card.
            Assert.Single(s.battle.boardCards);
            // Static on BattleController: the round comes from the snapshot (3) and the internal
            // id from the start message (7).
            Assert.Equal(3, BattleController.lastBattleRound);
            Assert.Equal(7, BattleController.lastBattleInternalId);
        }

        /// <summary>
        /// A deal with no board cards waits for the deal confirmation; a deal with a board card
        /// moves on to the preflop.
        /// </summary>
        [Theory]
        [InlineData("[]", EBattleState.BeforeDealConfirm)]
        [InlineData("[{'card':'2H','position':0}]", EBattleState.Preflop)]
        public void TheDealGoesToPreflopOnlyWithBoardCards(string board, EBattleState expected)
        {
            _server.StartBattle();
            _server.Play("client.game.state", BattleServer.State("beforedeal"));
            // The deal gives ME the card AH at position 0, over the AS from the snapshot.
            _server.Play("client.game.action.dealCards", "{'cards':{'board':" + board + ",'users':{'10':[" + BattleServer.Card("AH", 0) + "]}}}");
            Assert.Equal(expected, _server.battle.battleState);
            // a dealt card replaces the one at its position
            Assert.Equal("AH", _server.battle.user.cards[0].card.strName);
            // The count stays 2 because KD at position 1 is kept.
            Assert.Equal(2, _server.battle.user.cards.Count);
        }

        /// <summary>
        /// Records that it started and finishes only when Release is called, so it holds the
        /// commands queue open.
        /// </summary>
        private sealed class HeldCommand : CasualPoker.View.Command.BaseCommand
        {
            public bool started;
            protected override void InternalExecute() { started = true; }
            public void Release() { OnFinish(); }
        }

        [Fact]
        public void TheNextMessageWaitsUntilTheInterfaceHasShownThePreviousOne()
        {
            var s = _server;
            // The response handler and the user-action commands share this queue, which makes
            // server messages wait behind the interface's commands.
            var queue = new CasualPoker.View.Command.CommandsQueueController();
            var handler = new CasualPoker.View.SceneViews.Battle.BattleSceneResponseHandler(queue, s.battle);
            var userActions = new CasualPoker.View.Command.UserActionCommands.UserActionCommandsController(queue, s.battle);
            var animation = new HeldCommand();
            var userTurn = new HeldCommand();
            // Each state update enqueues the animation; each change of the user's actions runs
            // userTurn through the user-action commands.
            s.battle.OnGlobalStateUpdated += () => queue.AddCommand(animation);
            s.battle.OnPlayerActionsChange += () => userActions.ExecuteCommand(userTurn);
            handler.Start();

            s.StartBattle();
            // The queue is empty, so the state is applied on Receive alone and its animation
            // starts and holds.
            s.Receive("client.game.state", BattleServer.State("preflop"));
            Assert.True(animation.started);
            // While the animation is unfinished, the next message stays queued and the turn is not
            // yet the user's.
            s.Receive("client.game.action.doActionPoker", "{'userId':'10','actions':[{'name':'userCheck'}]}");
            Assert.True(s.battle.hasResponses);
            Assert.False(s.battle.isUsersTurn);

            // Finishing the animation lets the handler apply the queued message, which makes it
            // the user's turn and starts userTurn.
            animation.Release();
            Assert.False(s.battle.hasResponses);
            Assert.True(s.battle.isUsersTurn);
            Assert.True(userTurn.started);
            handler.Dispose();
        }

        [Fact]
        public void BetAndBankReturnsMoveMoneyBackToThePlayer()
        {
            var s = _server;
            s.StartBattle();
            s.Play("client.game.state", BattleServer.State("river"));
            // Cash and bet are taken from the message, not added: the rival's 980 and 20 become
            // 990 and 10. The bank return also sets the bank, to 20.
            s.Play("client.game.action.betReturn", "{'userId':'20','cash':'990','bets':'10','return':'10'}");
            Assert.Equal(990, s.battle.rival.cash);
            Assert.Equal(10, s.battle.rival.bet);
            s.Play("client.game.action.betBankReturn", "{'userId':'10','cash':'1000','bank':'20','return':'10'}");
            Assert.Equal(1000, s.battle.user.cash);
            Assert.Equal(10, s.battle.user.bet);
            Assert.Equal(20, s.battle.bank);
        }

        [Fact]
        public void GiveUpIsSentForTheBattleAndTheServersGiveUpIsReported()
        {
            var s = _server;
            s.StartBattle();
            s.Play("client.game.state", BattleServer.State("flop"));
            // The give-up is sent with the battle's game id.
            s.requests.SendGiveup();
            Assert.Equal("b1", (string)s.LastData("game.action.giveup")["gameId"]);

            int gaveUp = 0;
            s.battle.OnUserGiveup += id => gaveUp = id;
            // The server's give-up raises OnUserGiveup with the player's id.
            s.Play("client.game.action.userGiveup", "{'userId':'10'}");
            Assert.Equal(BattleServer.ME, gaveUp);
        }

        [Fact]
        public void TimersFollowWhoseTurnItIsAndTimeoutIsReported()
        {
            var s = _server;
            s.StartBattle();
            s.Play("client.game.state", BattleServer.State("preflop"));
            ITimingController timing = s.battle.timingController;
            var changes = new List<ETimingState>();
            timing.OnStateChanged += changes.Add;

            // ME's action timer gives TurnTimer. Its 15 seconds are already counting down, hence
            // the range of 14 to 15.
            s.Play("client.game.timers", "{'list':{'10':{'state':'action','time':15,'timeMax':20},'20':{'state':'disabled'}}}");
            Assert.Equal(ETimingState.TurnTimer, timing.state);
            Assert.InRange(timing.secondsToFinish, 14f, 15f);
            // A rival in its time bank gives OpponentTimeBank, and both timers disabled give Idle.
            // Each change is reported once, in order.
            s.Play("client.game.timers", "{'list':{'10':{'state':'disabled'},'20':{'state':'timebank','time':5,'timeMax':30}}}");
            Assert.Equal(ETimingState.OpponentTimeBank, timing.state);
            s.Play("client.game.timers", "{'list':{'10':{'state':'disabled'},'20':{'state':'disabled'}}}");
            Assert.Equal(new[] { ETimingState.TurnTimer, ETimingState.OpponentTimeBank, ETimingState.Idle }, changes);

            bool timeout = false;
            s.battle.OnActionTimeout += () => timeout = true;
            // The timeout message raises OnActionTimeout.
            s.Play("client.game.action.timeoutAction", "{}");
            Assert.True(timeout);
        }

        [Fact]
        public void ABattleIsResumedAfterARestartWithItsStateAndHistory()
        {
            var s = _server;
            bool? resumed = null;
            // The resume state asks for battle b9 and ends ok when a start message arrives.
            var state = new ResumeBattleState(ok => resumed = ok, "b9", s.session, s.battle);
            state.Run();
            Assert.Equal("b9", (string)s.LastData("game.resume")["gameId"]);

            s.StartBattle();
            Assert.True(resumed);

            List<CasualPoker.View.SceneViews.Battle.History.HistoryElement> history = null;
            s.battle.OnHistoryRestored += h => history = h;
            // extraMe adds beforeHeroAbility to the user. The asserted cash of 500 shows that it
            // replaces the snapshot's 990.
            s.Play("client.game.state", BattleServer.State("turn", extraMe: ",'beforeHeroAbility':{'cash':500,'mana':0}"));
            // Of three history entries, the unknown type 'bogus' is dropped, leaving 2. The
            // ability used by player 20 is marked as not the hero's.
            s.Play("client.game.history", "{'list':[{'type':'roundFinish','params':{'winType':'fold','winners':[{'id':'10','prize':'40'}],'board':[]}},{'type':'bogus'}," +
                   "{'type':'ability','params':{'idUser':20,'code':'burn'}}]}");
            Assert.Equal(EBattleState.Turn, s.battle.battleState);
            Assert.Equal(500, s.battle.user.cash);
            Assert.Equal(2, history.Count);
            var ability = Assert.IsType<CasualPoker.View.SceneViews.Battle.History.HistoryAbilityData>(history[1]);
            Assert.Equal("burn", ability.abilityName);
            Assert.False(ability.isHero);
        }

        [Fact]
        public void AFailedStartIsReportedAsABattleStartError()
        {
            // A start error with no battle running is recorded as BattleStartError, and no battle
            // is in progress.
            _server.Receive("client.game.start.error", "{}");
            Assert.Equal(new[] { E_ErrorCode.BattleStartError }, _server.errors);
            Assert.False(_server.battle.isBattleInProgress);
        }

        [Fact]
        public void AChallengeToAFriendWaitsForTheAnswerAndStartsTheBattle()
        {
            var waiting = TestScene.Object<WaitForBattleResponseWindow>();
            StartController();
            // the friend's challenge button (MainViewController.StartDirectBattle)
            _game.direct.RequestGameWithOpponent(30);
            // The challenge is sent with the friend's id, and the waiting window opens.
            Assert.Equal(30, (int)_server.LastData("game.start.user.request")["opponentId"]);
            Assert.True(Opened(waiting));

            // A wait status leaves the menu running; only the start message ends it.
            _server.Receive("client.game.start.user.status", "{'author':'10','opponent':'30','status':'wait'}");
            Assert.Null(_startResult);
            _server.StartBattle();
            Assert.True(_startResult);
            // The waiting window closes over the following frames, not at once.
            Frames(10);
            Assert.False(Opened(waiting));
        }

        /// <summary>
        /// Cancel by the friend shows the declined notice. Cancel after the user's own cancel shows
        /// nothing. Timeout and error show an info window. None of them starts a battle.
        /// </summary>
        [Theory]
        [InlineData("cancel", false, "BattleRequestDeclinedByOpp")]
        [InlineData("cancel", true, null)]
        [InlineData("timeout", false, "InfoWindow")]
        [InlineData("error", false, "InfoWindow")]
        public void AChallengeEndsOnItsFinishingStatusesOnlyWithTheirNotice(string status, bool cancelled, string notice)
        {
            var waiting = TestScene.Object<WaitForBattleResponseWindow>();
            RecordingWindow.Register(EWindowType.BattleRequestDeclinedByOpp);
            RecordingWindow.Register(EWindowType.InfoWindow);
            StartController();
            _game.direct.RequestGameWithOpponent(30);
            if (cancelled)
            {
                // The user's own cancel sends the cancel command with the friend's id.
                waiting.CancelRequest();
                Assert.Equal(30, (int)_server.LastData("game.start.user.cancel")["opponentId"]);
            }

            // a status of somebody else's challenge is ignored
            _server.Receive("client.game.start.user.status", "{'author':'40','opponent':'10','status':'" + status + "'}");
            Frames(10);
            // Unless the user cancelled, the waiting window stays the active one; after the user's
            // cancel, no window is active.
            Assert.Equal(cancelled ? null : "BattleWaiting", WinManager.instance.GetActiveWindow()?.windowType.nameId);

            // A status whose author is ME and whose opponent is 30 ends this challenge.
            _server.Receive("client.game.start.user.status", "{'author':'10','opponent':'30','status':'" + status + "'}");
            Frames(10);
            Assert.False(Opened(waiting));
            Assert.Equal(notice, WinManager.instance.GetActiveWindow()?.windowType.nameId);
            Assert.Null(_startResult);
        }

        [Fact]
        public void TheOnlinePlayersListIsRequestedAndPassedOn()
        {
            var lobby = new DirectBattleLobbyController(_server.session);
            List<PlayerData> online = null;
            lobby.OnOnlinePlayersInfoUpdate += l => online = l;
            // Asks the server for the online players.
            lobby.UpdateOnlineUsersList();
            Assert.Equal("users.online", _server.sentCommands.Last());
            _server.Receive("client.users.online", "{'users':{'30':{'id':30,'name':'friend','isPlaying':true},'40':{'id':40,'name':'clanmate'}}}");
            // The players come out in the message's order, each with its name and its isPlaying
            // flag.
            Assert.Equal(new[] { "friend", "clanmate" }, online.Select(p => p.name));
            Assert.True(online[0].isPlaying);
        }
    }
}
