/*
 * Tests capsule flows: the bank's timed capsule slots, capsule bonuses granted by the server, and
 * buying a capsule with a bank card. The first two tests run against HeroServer; the others run a
 * full game against a server process or a TestGameView. Events wraps capsule events in a
 * user.events message, where listType all carries the whole list and partial carries changes such
 * as deletions.
 */
using System.IO;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using CasualPoker.View;
using CasualPoker.View.Bank;
using CasualPoker.View.Bonus;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Capsules;
using CasualPoker.View.Capsules.Wnd;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    public class CapsuleTests : EngineScope
    {
        private readonly HeroServer _server = new HeroServer();

        /// <summary>
        /// A timed event for capsule 1 that needs no confirmation; remain is its time left.
        /// </summary>
        private static string TimeEvent(int id, int remain) => "{'id':" + id + ",'needConfirm':false,'timeRemain':" + remain + ",'params':{'capsuleId':1}}";

        /// <summary>
        /// A bonus event that needs confirmation and grants 30 soft money together with the given
        /// capsule.
        /// </summary>
        private static string BonusEvent(int id, int capsuleId) =>
            "{'id':" + id + ",'needConfirm':true,'params':{'capsuleId':" + capsuleId + ",'bonuses':[{'res':'money','type':'soft','value':30}]}}";

        /// <summary>
        /// A partial-list entry that deletes the event with this id.
        /// </summary>
        private static string Deleted(int id) => "{'id':" + id + ",'needConfirm':true,'isDeleted':true}";

        private void Events(string listType, string type, params string[] events)
        {
            _server.Receive("client.user.events", "{'listType':'" + listType + "','events':{'" + type + "':[" + string.Join(",", events) + "]}}");
        }

        /// <summary>The capsule bonus windows' controllers, registered with the user's events as AllEventsManager does.</summary>
        private CapsuleBonusViewController BonusView()
        {
            // Registered as a basic listener so the controller receives the user's bonusCapsule
            // events.
            var controller = new CapsuleBonusController(_server.session);
            _server.user.eventController.RegisterBasicListener(controller);
            return new CapsuleBonusViewController(controller, _server.gameData, _server.user);
        }

        /// <summary>
        /// Finds a slot's child view by its object name.
        /// </summary>
        private static GameObject Part(CapsuleTimeSlot slot, string name) => slot.transform.Find(name).gameObject;

        [Fact]
        public void TheBanksSlotsShowTheCapsulesByTimeAndOpenTheReadyOneOnAClick()
        {
            _server.Login();
            // the bank screen's timers, as BankRealScreen.InitAll makes them (no emitters holder), and a capsule-time badge on them
            var ctc = new CapsuleTimeController(null, _server.session);
            _server.user.eventController.RegisterBasicListener(ctc);
            var slots = TestScene.Object<CapsuleTimeSlotController>();
            slots.Init(ctc, TestScene.Object<HintManager>(), _server.gameData);
            var notif = new CapsuleTimeNotif(ctc);
            // Event 5 has 0 time left, so it is the only ready one and the badge shows 1. The grid
            // has two slots, filled with 5 and 7, so 8 (5000 left) is not shown.
            Events("all", "capsuleTime", TimeEvent(8, 5000), TimeEvent(7, 600), TimeEvent(5, 0));
            Assert.Equal(1, notif.notifCount);
            var all = slots.GetComponentInChildren<UIGrid>().GetComponentsInChildren<CapsuleTimeSlot>();
            Assert.Equal(new[] { 5, 7 }, all.Select(x => x.timeEvent.eventId).ToArray());
            Assert.Same(all[0], slots.GetReadySlot());
            Assert.True(Part(all[0], "_readyView").activeSelf);
            Assert.True(Part(all[1], "_timeView").activeSelf);

            // Clicking the slot that is not ready sends nothing; clicking the ready slot sends the
            // open command with its id, 5.
            all[1].gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Assert.DoesNotContain("user.capsule.open.ready", _server.sentCommands);
            all[0].gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Assert.Equal(5, (int)_server.LastData("user.capsule.open.ready")["id"]);
            // After the open, the slots hold 8 and 7 and the first shows its empty view. No slot
            // is ready and the badge drops to 0.
            Assert.Equal(new[] { 8, 7 }, all.Select(x => x.timeEvent.eventId).ToArray());
            Assert.True(Part(all[0], "_emptyView").activeSelf);
            Assert.Null(slots.GetReadySlot());
            Assert.Equal(0, notif.notifCount);
            // The server's deletion of 5 leaves events 7 and 8 in the controller.
            Events("partial", "capsuleTime", Deleted(5));
            Assert.Equal(new[] { 7, 8 }, ctc.allEvents.Select(e => e.eventId).ToArray());
            notif.Dispose();
        }

        [Fact]
        public void AServerCapsuleBonusOpensItsWindowAndIsConfirmedAtTheSendStep()
        {
            _server.Login();
            var view = BonusView();
            var window = RecordingWindow.Register(EWindowType.CapsuleBonus);
            // Of the two bonus events, 11 (capsule 1) is shown first, and nothing is confirmed
            // before the send step.
            Events("all", "bonusCapsule", BonusEvent(12, 2), BonusEvent(11, 1));
            var shown = (CapsuleBonusInfo)window.info;
            Assert.Equal(11, shown.eventData.eventId);
            Assert.Equal(1, shown.capsuleType.id);
            Assert.DoesNotContain("bonus.receive.capsule", _server.sentCommands);

            // The send step sends event 11. The window counts the server's answer as received only
            // when the deletion of 11 arrives.
            shown.CallReadyToSendEvent();
            Assert.Equal(11, (int)_server.LastData("bonus.receive.capsule")["id"]);
            Assert.False(shown.isServerResponseReceived);
            Events("partial", "bonusCapsule", Deleted(11));
            Assert.True(shown.isServerResponseReceived);

            // Once the window is closed and the show completes, the next event, 12, is shown.
            window.Close();
            Frames(3);
            shown.CallWindowShowComplete();
            Assert.Equal(12, ((CapsuleBonusInfo)window.info).eventData.eventId);
            view.Dispose();
        }

        [Fact]
        public void ACapsuleBoughtWithTheBanksCardIsPaidAndOpenedAsABonusWhenTheServersEventComes()
        {
            // A real server process serves the users data; RunStartToMainMenu brings the game to
            // the main menu.
            using (StartTests.GameServerProcess.Start(Path.Combine(dataPath, "users.json")))
            {
                MainController main = StartTests.RunStartToMainMenu(this);
                // the menu scene's reward events and windows, and the bank's capsule card as BankRealScreen joins it
                TestScene.Object<AllEventsManager>();
                var bonusWindow = RecordingWindow.Register(EWindowType.CapsuleBonus);
                var window = TestScene.Object<CapsuleWindow>();
                var card = TestScene.Object<BankCapsuleCard>();
                Frames(2);
                // The card is given the money controller and a listener that passes its events to
                // the command dispatcher and the events manager.
                card.Init(main.gameDataController, main.userController.moneyController,
                    new RealCardEventListener(main.commandDispatcher, MainViewController.instance.allEventsManager));
                card.SetCard(main.userController.bankController.GetCardById("golden"));

                // The card's button opens the capsule window with the reward text.
                card.transform.Find("_button").gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                Frames(10);
                Assert.True(WinManager.instance.IsWindowOpened(window.windowType));
                Assert.StartsWith("6 cards from ", window.GetComponentInChildren<NewCapsuleRewardView>().transform.Find("_contentLabel").GetComponent<UILabel>().text);
                // The window's button buys the capsule: the window closes, soft money becomes 500
                // and the bonus window shows capsule 2. The bonus event comes later from the
                // server, so the test waits for it.
                window.GetComponentInChildren<CapsuleWindowButton>().OnButtonClick();
                Frames(10);
                Assert.False(WinManager.instance.IsWindowOpened(window.windowType));
                Assert.Equal(500, main.userController.moneyController.money.GetValue(MoneyData.EType.soft));
                var shown = (CapsuleBonusInfo)bonusWindow.info;
                Assert.Same(main.gameDataController.GetCapsuleById(2), shown.capsuleType);
                Assert.True(FramesUntil(() => shown.eventData != null, 10f, 0.05f, 10));
                main.Dispose();
            }
        }

        [Fact]
        public void ACapsuleTheMoneyDoesNotCoverStaysInItsWindowAndTheShortfallIsAskedFor()
        {
            var offer = RecordingWindow.Register(EWindowType.BankCardOffer);
            // The user has 300 soft money, and the card costs 500.
            TestServer server = TestGameView.Server(profile: HeroServer.Profile(soft: 300));
            using (var game = new TestGameView(server))
            {
                Assert.True(FramesUntil(() => game.main.gameState == Logic.Controllers.States.EGameState.MainMenu));
                server.Receive("client.bank.cards", "{'list':[{'category':'capsulesUsual','cards':[{'name':'gold1','title':'Gold','description':'d','price':{'type':'soft','value':500},'bonus':{'res':'capsule','capsuleId':2}}]}]}");
                var window = TestScene.Object<CapsuleWindow>();

                // as BankCapsuleCard.HandleCardClick opens it; its success callback is not reached
                IMoneyController money = game.main.userController.moneyController;
                // Opened with no success callback.
                WinManager.instance.ShowWindow(new CapsuleWindowBuyInfo(game.main.gameDataController.GetCapsuleById(2), game.main.userController.bankController.GetCardById("gold1"), money, null));
                Frames(10);
                // With 300 against a price of 500, the window stays open and the money is
                // unchanged. The client asks for the shortfall of 200 (500 − 300) and shows the
                // card offer instead of buying.
                window.GetComponentInChildren<CapsuleWindowButton>().OnButtonClick();
                Frames(10);
                Assert.True(WinManager.instance.IsWindowOpened(window.windowType));
                Assert.Equal(300, money.money.GetValue(MoneyData.EType.soft));
                Assert.Equal(200, (int)server.LastData("bank.need.money")["value"]);
                Assert.IsType<BankCardOfferInfo>(offer.info);
                Assert.DoesNotContain("bank.buy.capsule", server.sentCommands);
            }
        }
    }
}
