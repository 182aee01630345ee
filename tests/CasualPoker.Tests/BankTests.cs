/*
 * Tests for the bank, purchases and server events, each run against a TestServer that records what
 * the client sends and pushes server messages in by command name. BankTests loads the card and
 * promo lists, checks when promos are asked for again, and runs purchases through PurchaseService
 * with a TestStore whose flags decide whether the store pays, refuses or reports a cancel. A paid
 * purchase only succeeds once a server event echoes the hash that went out with the buy command.
 * EventTests feeds user.events lists of type all or partial to listeners registered on an
 * EventController, and checks which confirmation commands go back and when.
 */
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.Model.RewardSequences;
using CasualPoker.Purchases;
using CasualPoker.View.Bank;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Bonus.Purchase;
using CasualPoker.View.Leagues.LeagueFinishing;
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using NorleTia.WinSystem;
using UnityEngine;
using NorleTia.Bank;
using TinyJSON;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so _server and every controller subscribed to it
    /// start empty each time.
    /// </summary>
    public class BankTests : EngineScope
    {
        /// <summary>
        /// Two categories with one card each: soft1 costs 199 real money and gives 500 soft, and
        /// caps1 costs 50 soft and gives capsule 3.
        /// </summary>
        private const string CARDS =
            "{'list':[{'category':'moneySoft','cards':[{'name':'soft1','title':'t','description':'d','price':{'type':'real','value':199},'bonus':{'res':'money','type':'soft','value':500}}]}," +
            "{'category':'capsulesHard','cards':[{'name':'caps1','title':'t','description':'d','price':{'type':'soft','value':50},'bonus':{'res':'capsule','capsuleId':3}}]}]}";

        /// <summary>
        /// One bankOffer promo, id 4, selling card promo1 for 99 real money with 2 of 3 left; its
        /// timeRemain of 2 drives the re-request timing tested below.
        /// </summary>
        private const string PROMOS =
            "{'list':[{'id':4,'type':'bankOffer','title':'p','countTotal':3,'countAvailable':2,'bankcard':'promo1','price':{'type':'real','value':99},'timeRemain':2,'discount':50,'content':[]}]}";

        /// <summary>
        /// Tests read sent commands from sent and sentCommands and reported error codes from
        /// errors, and push server messages in with Receive.
        /// </summary>
        private readonly TestServer _server = new TestServer();

        [Fact]
        public void CardsAndPromosAreRequestedAndIndexedByName()
        {
            // Built on the test session, so its requests land in _server.sentCommands.
            var bank = new BankController(_server.session);
            int updates = 0;
            bank.OnCardsUpdated += () => updates++;

            // One call asks for both lists, and the assertion compares the exact sequence, so
            // their order matters.
            bank.RequestCardsAndPromos();
            Assert.Equal(new[] { "bank.cards", "user.promos" }, _server.sentCommands);

            // Only the cards arrive, with no promos yet, and OnCardsUpdated is still expected
            // exactly once.
            _server.Receive("client.bank.cards", CARDS);
            Assert.Equal(1, updates);
            Assert.Equal(2, bank.allCards.Length);
            // Cards are looked up by their name field, and the category string becomes
            // EBankCategory, with capsulesHard counted as a capsule category.
            BankCard caps = bank.GetCardById("caps1");
            Assert.Equal(EBankCategory.capsulesHard, caps.category);
            Assert.True(caps.isCapsuleCategory);
            Assert.Equal(199, bank.GetCardById("soft1").price.value);
        }

        [Fact]
        public void PromosAreAskedForAgainOnceTheSoonestEnds()
        {
            var bank = new BankController(_server.session);
            // No request is made first: the promo list is pushed straight in, and the bank is
            // expected to initialise from it without sending anything.
            _server.Receive("client.user.promos", PROMOS);

            Assert.True(bank.bankPromos.isInited);
            Assert.Equal(EPromo.bankOffer, bank.bankPromos.GetPromo("promo1").type);
            Assert.Empty(_server.sent);
            // timeRemain 2 s plus the one second lag
            Assert.True(FramesUntil(() => _server.sentCommands.Contains("user.promos"), 5f));
            // One more frame with still a single sent command shows the re-request fires once, not
            // on every frame after the deadline.
            Frames(1);
            Assert.Single(_server.sent);
        }

        [Fact]
        public void APromoShownAndWithdrawnWhileTheBankIsHiddenLeavesNoFailingTimer()
        {
            // The user controller supplies the bank and money controllers that the screen is
            // initialised with.
            var user = new UserController(_server.session, new MoneyPredictionController(_server, null));
            _server.Receive("client.bank.cards", CARDS);
            // The screen is created inactive, so it stays hidden for the whole test; a UIPanel is
            // added on its scroll view's object before Init.
            var screen = TestScene.Object<BankScreen>(s => s.GetComponentInChildren<UIScrollView>(true).gameObject.AddComponent<UIPanel>(), active: false);
            screen.Init(null, user.bankController, null, user.moneyController, null);
            var exceptions = new List<string>();
            // Only Exception entries are collected, because Unity logs an exception thrown from a
            // frame update instead of passing it to the test.
            Application.LogCallback listen = (text, stack, type) => { if (type == LogType.Exception) exceptions.Add(text); };
            Application.logMessageReceived += listen;
            try
            {
                // The promo is shown and then withdrawn by an empty list, and 30 frames then run
                // so that any timer set up for it would have ticked.
                _server.Receive("client.user.promos", PROMOS);
                _server.Receive("client.user.promos", "{'list':[]}");
                Frames(30);
            }
            finally
            {
                // Unsubscribing in finally stops the static log event from calling into this test
                // after it ends, even when a step throws.
                Application.logMessageReceived -= listen;
            }
            Assert.Empty(exceptions);
        }

        /// <summary>
        /// A null store gives a null billing factory. With withCards, cards and promos arrive after
        /// the service exists, so the service sees them come in and can query the store for them.
        /// </summary>
        private PurchaseService MakeShop(TestStore store, bool withCards = true)
        {
            var user = new UserController(_server.session, new MoneyPredictionController(_server, null));
            var shop = new PurchaseService(user, _server, store == null ? null : new StoreFactory(store));
            if (withCards)
            {
                _server.Receive("client.bank.cards", CARDS);
                _server.Receive("client.user.promos", PROMOS);
            }
            return shop;
        }

        [Fact]
        public void TheStandInStoreNeverSellsAnything()
        {
            // No billing factory is given, so the service has no store at all.
            var shop = MakeShop(null);
            int initialized = 0, succeeded = 0;
            shop.Initialized += () => initialized++;
            shop.PurchaseSucceeded += id => succeeded++;

            // Without a store the service still counts as initialised, yet no SKU exists, and
            // buying fails with PurchaseCardNotFound without sending any command.
            Assert.True(shop.initialized);
            SkuInfo sku;
            Assert.False(shop.TryGetSku("soft1", out sku));
            Assert.False(shop.BuyProduct("soft1"));
            Assert.Equal(new[] { E_ErrorCode.PurchaseCardNotFound }, _server.errors);
            Assert.Empty(_server.sent);
            Assert.Equal(0, succeeded);
        }

        [Fact]
        public void NothingCanBeBoughtBeforeTheStoreAnswers()
        {
            // No cards are loaded, so the store is given nothing to answer and the service stays
            // uninitialised; buying then reports PurchaseNotInitialized.
            var shop = MakeShop(new TestStore(), withCards: false);
            Assert.False(shop.initialized);
            Assert.False(shop.BuyProduct("soft1"));
            Assert.Equal(new[] { E_ErrorCode.PurchaseNotInitialized }, _server.errors);
        }

        /// <summary>
        /// Runs once for a bank card bought through bank.buy.money and once for a promo bought
        /// through bank.buy.promo, each confirmed by its own success event type.
        /// </summary>
        [Theory]
        [InlineData("soft1", "bank.buy.money", "paymentGoodSuccess", "soft1")]
        [InlineData("promo1", "bank.buy.promo", "paymentPromoSuccess", "promo1")]
        public void APaidPurchaseIsConfirmedByTheServersEventWithItsHash(string card, string buyCmd, string successType, string sentName)
        {
            var store = new TestStore();
            var shop = MakeShop(store);
            string bought = null;
            shop.PurchaseSucceeded += id => bought = id;

            // The store was asked about the card priced in real money and the promo's card, but
            // not caps1, which is priced in soft money. Sorting descending puts soft1 before
            // promo1 whatever order the query used.
            Assert.Equal(new[] { "soft1", "promo1" }, store.queried.OrderByDescending(s => s).ToArray());
            Assert.True(shop.BuyProduct(card));
            // The buy request carries the name, the currency from TestStore's SkuInfo, and a hash
            // that the server's events must echo.
            ProxyObject buy = _server.LastSent(buyCmd)["data"] as ProxyObject;
            Assert.Equal(sentName, (string)buy["name"]);
            Assert.Equal("USD", (string)buy["info"]["paymentCurrency"]["currency"]);
            string hash = buy["hash"];
            // Payment by the store alone does not count as success; success waits for the server.
            Assert.Null(bought);

            // another purchase's success changes nothing
            _server.Receive("client.user.events", "{'listType':'partial','events':{'" + successType + "':[{'id':1,'needConfirm':false,'params':{'hash':'other'}}]}}");
            Assert.Null(bought);
            // store.consumed staying at 0 shows the event with a different hash did not consume
            // this purchase.
            Assert.Equal(0, store.consumed);

            // The matching hash completes the purchase: PurchaseSucceeded gets the card id and the
            // store's Consume runs once, with no error reported.
            _server.Receive("client.user.events", "{'listType':'partial','events':{'" + successType + "':[{'id':2,'needConfirm':false,'params':{'hash':'" + hash + "'}}]}}");
            Assert.Equal(card, bought);
            Assert.Equal(1, store.consumed);
            Assert.Empty(_server.errors);
        }

        /// <summary>
        /// Error 901 is expected as a non-critical failure, and the purchase is consumed. Error 500
        /// is expected as a critical one: it reports PurchaseFailed and leaves the purchase
        /// unconsumed.
        /// </summary>
        [Theory]
        [InlineData(901, false)]
        [InlineData(500, true)]
        public void APaymentTheServerRejectsFailsAndIsNotConsumedWhenCritical(int errorCode, bool critical)
        {
            var store = new TestStore();
            var shop = MakeShop(store);
            int criticals = 0, soft = 0;
            shop.PurchaseFailedCritical += () => criticals++;
            shop.PurchaseFailedNotCritical += () => soft++;

            shop.BuyProduct("soft1");
            // The hash read back from the sent buy command ties the failure event to this
            // purchase.
            string hash = _server.LastSent("bank.buy.money")["data"]["hash"];
            _server.Receive("client.user.events", "{'listType':'partial','events':{'paymentFailed':[{'id':3,'needConfirm':false,'params':{'hash':'" + hash + "','errorCode':" + errorCode + "}}]}}");

            Assert.Equal(critical ? 1 : 0, criticals);
            Assert.Equal(critical ? 0 : 1, soft);
            Assert.Equal(critical ? 0 : 1, store.consumed);
            Assert.Equal(critical ? new[] { E_ErrorCode.PurchaseFailed } : new E_ErrorCode[0], _server.errors);
        }

        /// <summary>
        /// The store refuses payment and passes the cancel flag to onFailed. The row (false, 0)
        /// expects one critical failure and no non-critical one, and the row (true, 1) expects the
        /// reverse.
        /// </summary>
        [Theory]
        [InlineData(false, 0)]
        [InlineData(true, 1)]
        public void AStorePurchaseThatIsNotPaidFails(bool cancelled, int critical)
        {
            var store = new TestStore { cancel = cancelled, refuse = true };
            var shop = MakeShop(store);
            int criticals = 0, soft = 0;
            shop.PurchaseFailedCritical += () => criticals++;
            shop.PurchaseFailedNotCritical += () => soft++;

            // BuyProduct still returns true because the purchase was started; the failure arrives
            // through the store's callback, and no buy command reaches the server.
            Assert.True(shop.BuyProduct("soft1"));
            Assert.Equal(1 - critical, criticals);
            Assert.Equal(critical, soft);
            Assert.DoesNotContain("bank.buy.money", _server.sentCommands);
        }

        [Fact]
        public void NeedMoneyOpensTheCardOfferWithTheCardTheServerNames()
        {
            // RecordingWindow keeps every info shown for its window type, here the card offer.
            var offer = RecordingWindow.Register(EWindowType.BankCardOffer);
            // A full game view with its own server runs until the main menu, so money and windows
            // are joined as in play.
            TestServer server = TestGameView.Server();
            using (var game = new TestGameView(server))
            {
                Assert.True(FramesUntil(() => game.main.gameState == EGameState.MainMenu));
                server.Receive("client.bank.cards", CARDS);
                IMoneyController money = game.main.userController.moneyController;

                // a buy 120 short of the player's 1000
                Assert.False(money.TryBuy(MoneyData.Soft(1120), "shop"));
                Variant need = server.LastData("bank.need.money");
                Assert.Equal(120, (int)need["value"]);
                Assert.Equal("shop", (string)need["place"]);
                // The offer window opens at once with no card, and the card is later filled into
                // this same info object.
                var info = (BankCardOfferInfo)Assert.Single(offer.shown);
                Assert.Null(info.card);

                // The server names soft1, which is found among the cards loaded above and set on
                // the shown offer.
                server.Receive("client.bank.need", "{'list':['soft1']}");
                Assert.Equal("soft1", info.card.name);
                // Soft money stays at 1000, because neither the failed buy nor the offer spent
                // anything.
                Assert.Equal(1000, money.money.soft);
            }
        }

        /// <summary>A store set by the test itself: it offers every asked id and takes payment unless told not to.</summary>
        private sealed class TestStore : IBillingBehavior
        {
            /// <summary>
            /// Ids from the last inventory query; empty until the first query.
            /// </summary>
            public string[] queried = new string[0];
            /// <summary>
            /// Counts calls to Consume.
            /// </summary>
            public int consumed;
            /// <summary>
            /// refuse makes Purchase fail, and cancel is then passed to onFailed as it is.
            /// </summary>
            public bool refuse, cancel;

            /// <summary>
            /// Answers before returning, with a SKU priced "1,99" in USD for every asked id.
            /// </summary>
            public void QueryInventory(string[] ids, System.Action<SkuInfo[]> onComplete)
            {
                queried = ids;
                onComplete(ids.Select(id => new SkuInfo(id, "1,99", "USD")).ToArray());
            }

            /// <summary>
            /// Also answers synchronously, so the outcome is known when BuyProduct returns; the
            /// receipt's orderId is built from the card id.
            /// </summary>
            public void Purchase(PurchaseData data, System.Action<PurchaseResult> onPurchased, System.Action<bool> onFailed)
            {
                if (refuse)
                    onFailed(cancel);
                else
                    onPurchased(new PurchaseResult(data, "{\"orderId\":\"o-" + data.cardId + "\"}"));
            }

            /// <summary>
            /// Consume always succeeds and never calls onFailed.
            /// </summary>
            public void Consume(PurchaseResult result, System.Action onConsumed, System.Action<bool> onFailed)
            {
                consumed++;
                onConsumed();
            }
        }

        /// <summary>
        /// Hands the same given store to PurchaseService on every TryToCreate call.
        /// </summary>
        private sealed class StoreFactory : ICustomBillingFactory
        {
            private readonly IBillingBehavior _store;
            public StoreFactory(IBillingBehavior store) { _store = store; }
            public IBillingBehavior TryToCreate() => _store;
        }
    }

    /// <summary>
    /// Each test gets a fresh EventController on its own TestServer, and listeners are registered
    /// per test.
    /// </summary>
    public class EventTests : EngineScope
    {
        private readonly TestServer _server = new TestServer();
        private readonly EventController _events;

        public EventTests()
        {
            _events = new EventController(_server.session);
        }

        /// <summary>
        /// Wraps items into a user.events message holding a single event type; listType all or
        /// partial picks how the list is merged.
        /// </summary>
        private void Events(string listType, string type, string items)
        {
            _server.Receive("client.user.events", "{'listType':'" + listType + "','events':{'" + type + "':[" + items + "]}}");
        }

        /// <summary>
        /// Builds an event that needs confirmation and grants 10 soft; extraParams goes in before
        /// bonuses, so it must end in a comma.
        /// </summary>
        private static string Bonus(int id, string extraParams = "")
        {
            return "{'id':" + id + ",'needConfirm':true,'params':{" + extraParams + "'bonuses':[{'res':'money','type':'soft','value':10}]}}";
        }

        [Fact]
        public void BonusRewardsAreReceivedOnceThroughTheUsersSilentListener()
        {
            // Uses its own server and a UserController, whose event controller is already wired,
            // instead of _events.
            var server = new TestServer();
            var user = new UserController(server.session, new MoneyPredictionController(server, null));
            user.eventController.RequestEvents();
            Assert.Equal(new[] { "user.events" }, server.sentCommands);

            server.Receive("client.user.events", "{'listType':'all','events':{'bonusReward':[" + Bonus(7) + "]}}");
            // Bonus 7 is confirmed as soon as it arrives, with bonus.receive.reward carrying its
            // id.
            Assert.Equal(7, (int)server.LastSent("bonus.receive.reward")["data"]["id"]);

            // a new reward comes before the server has dropped the confirmed one
            server.Receive("client.user.events", "{'listType':'partial','events':{'bonusReward':[" + Bonus(8) + "]}}");
            // Event 8 is confirmed, and 7 is not confirmed a second time, so exactly two
            // confirmations follow the request.
            Assert.Equal(new[] { "user.events", "bonus.receive.reward", "bonus.receive.reward" }, server.sentCommands);
            Assert.Equal(8, (int)server.sent[2]["data"]["id"]);
        }

        [Fact]
        public void AFullListReplacesTheEventsOfItsTypeAndAPartialOneAddsOrDeletes()
        {
            var capsules = new CapsuleBonusController(_server.session);
            // The capsule controller gets bonusCapsule events only through this basic listener
            // registration.
            _events.RegisterBasicListener(capsules);

            Events("all", "bonusCapsule", Bonus(1, "'capsuleId':3,") + "," + Bonus(2, "'capsuleId':4,"));
            // TryGetEvent does not remove the event: the same object comes back until
            // OnReadyToSendEvent confirms it.
            CapsuleBonusEvent first = capsules.TryGetEvent();
            Assert.Equal(3, first.capsuleTypeId);
            Assert.Same(first, capsules.TryGetEvent());

            // The partial list adds event 5 and deletes event 1, which leaves 2 and 5.
            Events("partial", "bonusCapsule", Bonus(5, "'capsuleId':3,") + ",{'id':1,'needConfirm':true,'isDeleted':true}");
            var left = new List<int>();
            CapsuleBonusEvent e;
            // Each event is confirmed before the next TryGetEvent call; otherwise the loop would
            // get the same event forever.
            while ((e = capsules.TryGetEvent()) != null)
            {
                left.Add(e.eventId);
                capsules.OnReadyToSendEvent(e);
            }
            Assert.Equal(new[] { 2, 5 }, left.OrderBy(i => i).ToArray());
            // Confirmations are sent in the order the events were taken.
            Assert.Equal(left, _server.sent.Select(c => (int)c["data"]["id"]).ToList());
            Assert.All(_server.sentCommands, c => Assert.Equal("bonus.receive.capsule", c));

            // A full list replaces all stored capsule events, so only 9 is left.
            Events("all", "bonusCapsule", Bonus(9, "'capsuleId':3,"));
            Assert.Equal(9, capsules.TryGetEvent().eventId);
        }

        [Fact]
        public void APartialListDeletingAnEventOfATypeWithNothingStoredStillCompletes()
        {
            int received = 0;
            _events.OnEventsReceived += () => received++;
            // Deleting id 1 of a type with nothing stored must not stop the list: OnEventsReceived
            // still fires once.
            Events("partial", "bonusCapsule", "{'id':1,'needConfirm':true,'isDeleted':true}");
            Assert.Equal(1, received);
        }

        /// <summary>
        /// With a hash, the money event is matched to the open prediction window and fills its
        /// info; without one, the info stays empty.
        /// </summary>
        [Theory]
        [InlineData("'hash':'h1',", true)]
        [InlineData("", false)]
        public void APurchaseBonusFillsThePredictedWindowWhenItsMoneyEventComes(string hash, bool filled)
        {
            var window = RecordingWindow.Register(EWindowType.PurchaseBonus);
            var money = new MoneyBonusController(_server.session);
            _events.RegisterBasicListener(money);
            var view = new PurchaseBonusViewController(money, null);

            // RunPrediction opens the PurchaseBonus window before any event exists, so its info
            // has no event data yet.
            view.RunPrediction();
            var info = (PurchaseBonusInfo)Assert.Single(window.shown);
            Assert.Null(info.eventData);

            Events("partial", "bonusMoney", Bonus(4, hash));
            Assert.Equal(filled, info.eventData != null);
            // the event is confirmed either way
            Assert.Equal(4, (int)_server.LastSent("bonus.receive.money")["data"]["id"]);
            if (filled)
                Assert.Equal(MoneyData.Soft(10), ((MoneyResource)info.eventData.bonuses[0]).money);
        }

        [Fact]
        public void ALeagueBonusIsClaimedWhenItsFinishWindowCollects()
        {
            var window = RecordingWindow.Register(EWindowType.LeagueFinishing);
            // The leagues come from game data, which is fed the LEAGUES list from LeagueTests
            // through the shared server.
            var gameData = new GameDataController();
            gameData.SetDispatcher(_server.session);
            _server.Receive("client.game.leagues", LeagueTests.LEAGUES);
            var leagues = new LeaguesController(_server.session);
            var finish = new LFEventController(new ProfileParams(null, _server.session, null, null, gameData, _server), leagues, null);
            _events.RegisterBasicListener(finish);

            string evt = "{'id':12,'needConfirm':true,'params':{'bonuses':[{'res':'exp','amount':50}],'league':{'place':2,'idLeague':1,'idLeagueNew':2,'idLeagueStarted':40,'progress':'up'}}}";
            // The same event delivered twice still opens the finish window only once.
            Events("all", "leagueFinish", evt);
            Events("all", "leagueFinish", evt);
            var info = (LFWindowInfo)Assert.Single(window.shown);
            // Progress up gives an up league, and the new league is idLeagueNew, which is 2.
            Assert.True(info.leagueEvent.leagueData.isUpLeague);
            Assert.Equal(2, info.GetNewLeague().id);
            // Nothing is confirmed until the player collects in the window.
            Assert.Empty(_server.sent);

            // Collecting sends a single bonus.receive.league carrying event id 12.
            info.CallCollectReward();
            Assert.Equal(new[] { "bonus.receive.league" }, _server.sentCommands);
            Assert.Equal(12, (int)_server.sent[0]["data"]["id"]);
        }

        [Fact]
        public void RewardSequenceItemsBecomeReadyWithExpAndAreReceivedOnce()
        {
            // The user set here is the one whose exp later decides which items are ready.
            var sequence = new RealRewardSequence(_server.session);
            var user = new User(new PlayerData(1, "me", "t", 1, false));
            sequence.SetUser(user);
            sequence.RequestActual();
            _server.Receive("client.rewardSequence.configuration",
                "{'rewards':[{'id':1,'exp':100,'state':'not_ready','resources':[]},{'id':2,'exp':200,'state':'not_ready','resources':[]}],'nextExp':{'epic':300,'capsule1':100,'capsule2':200}}");
            Assert.Equal(300, sequence.nextRewardsExp.epic);

            var badge = new SequenceNotifProvider(sequence);
            // Before any exp is set, reward 1 is not ready and cannot be received.
            Assert.False(sequence.ReceiveReward(1));
            // Exp 150 passes item 1's 100 but not item 2's 200, so only the first item becomes
            // ready and the badge counts 1.
            user.SetAdditionalData(new User.AdditionalData { exp = 150 });
            Assert.Equal(new[] { RSItem.EState.ready, RSItem.EState.not_ready }, sequence.items.Select(i => i.state).ToArray());
            Assert.Equal(1, badge.notifCount);

            // Receiving sends rewardSequence.receive with idBonus 1, clears the badge and marks
            // the item received, so a second attempt is refused without sending.
            Assert.True(sequence.ReceiveReward(1));
            Assert.Equal(0, badge.notifCount);
            Assert.False(sequence.ReceiveReward(1));
            Assert.Equal(new[] { "rewardSequence.configuration", "rewardSequence.receive" }, _server.sentCommands);
            Assert.Equal(1, (int)_server.sent[1]["data"]["idBonus"]);

            // a later list that still says ready keeps what was received here
            _server.Receive("client.rewardSequence.configuration",
                "{'rewards':[{'id':1,'exp':100,'state':'ready','resources':[]},{'id':2,'exp':200,'state':'not_ready','resources':[]}],'nextExp':{'epic':300,'capsule1':100,'capsule2':200}}");
            Assert.Equal(RSItem.EState.received, sequence.items[0].state);
        }
    }
}
