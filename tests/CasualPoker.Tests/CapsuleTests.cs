using System.Linq;
using CasualPoker.Model;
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
    /// <summary>A window of the given type that only records the info it is shown with.</summary>
    internal sealed class HeroRecordingWindow : BaseWindow
    {
        public WindowType type;
        public BaseWindowInfo info;

        public override WindowType windowType => type;

        protected override void onShow(BaseWindowInfo i) { info = i; }

        public static HeroRecordingWindow Register(EWindowType type)
        {
            WinManager.instance.Restart();
            WinManager.instance.UnregisterWindow(PokerWindowType.Get(type));
            var window = new GameObject(type.ToString()).AddComponent<HeroRecordingWindow>();
            window.type = PokerWindowType.Get(type);
            WinManager.instance.RegisterWindow(window);
            return window;
        }
    }

    public class CapsuleTests : EngineScope
    {
        private readonly HeroServer _server = new HeroServer();

        private static string TimeEvent(int id, int remain) => "{'id':" + id + ",'needConfirm':false,'timeRemain':" + remain + ",'params':{'capsuleId':1}}";

        private static string BonusEvent(int id, int capsuleId) =>
            "{'id':" + id + ",'needConfirm':true,'params':{'capsuleId':" + capsuleId + ",'bonuses':[{'res':'money','type':'soft','value':30}]}}";

        private static string Deleted(int id) => "{'id':" + id + ",'needConfirm':true,'isDeleted':true}";

        private void Events(string listType, string type, params string[] events)
        {
            _server.Receive("client.user.events", "{'listType':'" + listType + "','events':{'" + type + "':[" + string.Join(",", events) + "]}}");
        }

        /// <summary>The capsule bonus windows' controllers, registered with the user's events as AllEventsManager does.</summary>
        private CapsuleBonusViewController BonusView()
        {
            var controller = new CapsuleBonusController(_server.session);
            _server.user.eventController.RegisterBasicListener(controller);
            return new CapsuleBonusViewController(controller, _server.gameData, _server.user);
        }

        private static GameObject Part(CapsuleTimeSlot slot, string name) => slot.transform.Find(name).gameObject;

        [Fact]
        public void TheBanksSlotsShowTheCapsulesByTimeAndOpenTheReadyOneOnAClick()
        {
            _server.Login();
            // the bank screen's timers (BankRealScreen.InitAll) and the menu's badge (NotifsController)
            var ctc = new CapsuleTimeController(null, _server.session);
            _server.user.eventController.RegisterBasicListener(ctc);
            var slots = HeroScene.Object<CapsuleTimeSlotController>();
            slots.Init(ctc, HeroScene.Object<HintManager>(), _server.gameData);
            var notif = new CapsuleTimeNotif(ctc);
            Events("all", "capsuleTime", TimeEvent(8, 5000), TimeEvent(7, 600), TimeEvent(5, 0));
            Assert.Equal(1, notif.notifCount);
            var all = slots.GetComponentInChildren<UIGrid>().GetComponentsInChildren<CapsuleTimeSlot>();
            Assert.Equal(new[] { 5, 7 }, all.Select(x => x.timeEvent.eventId).ToArray());
            Assert.Same(all[0], slots.GetReadySlot());
            Assert.True(Part(all[0], "_readyView").activeSelf);
            Assert.True(Part(all[1], "_timeView").activeSelf);

            all[1].gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Assert.DoesNotContain("user.capsule.open.ready", _server.sentCommands);
            all[0].gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Assert.Equal(5, (int)_server.LastData("user.capsule.open.ready")["id"]);
            Assert.Equal(new[] { 8, 7 }, all.Select(x => x.timeEvent.eventId).ToArray());
            Assert.True(Part(all[0], "_emptyView").activeSelf);
            Assert.Null(slots.GetReadySlot());
            Assert.Equal(0, notif.notifCount);
            Events("partial", "capsuleTime", Deleted(5));
            Assert.Equal(new[] { 7, 8 }, ctc.allEvents.Select(e => e.eventId).ToArray());
            notif.Dispose();
        }

        [Fact]
        public void AServerCapsuleBonusOpensItsWindowAndIsConfirmedAtTheSendStep()
        {
            _server.Login();
            var view = BonusView();
            var window = HeroRecordingWindow.Register(EWindowType.CapsuleBonus);
            Events("all", "bonusCapsule", BonusEvent(12, 2), BonusEvent(11, 1));
            var shown = (CapsuleBonusInfo)window.info;
            Assert.Equal(11, shown.eventData.eventId);
            Assert.Equal(1, shown.capsuleType.id);
            Assert.DoesNotContain("bonus.receive.capsule", _server.sentCommands);

            shown.CallReadyToSendEvent();
            Assert.Equal(11, (int)_server.LastData("bonus.receive.capsule")["id"]);
            Assert.False(shown.isServerResponseReceived);
            Events("partial", "bonusCapsule", Deleted(11));
            Assert.True(shown.isServerResponseReceived);

            window.Close();
            shown.CallWindowShowComplete();
            Assert.Equal(12, ((CapsuleBonusInfo)window.info).eventData.eventId);
            view.Dispose();
        }

        [Theory]
        [InlineData(1000, true, 0)]
        [InlineData(300, false, 200)]
        public void ACapsuleBoughtInItsWindowIsOpenedAsABonusWhenItsEventComes(int soft, bool bought, int shortfall)
        {
            _server.Login(HeroServer.Profile(soft: soft));
            _server.Receive("client.bank.cards", "{'list':[{'category':'capsulesUsual','cards':[{'name':'gold1','title':'Gold','description':'d','price':{'type':'soft','value':500},'bonus':{'res':'capsule','capsuleId':2}}]}]}");
            var view = BonusView();
            var bonusWindow = HeroRecordingWindow.Register(EWindowType.CapsuleBonus);
            var window = HeroScene.Object<CapsuleWindow>();
            var capsule = _server.gameData.GetCapsuleById(2);

            // the bank's capsule card (BankCapsuleCard.HandleCardClick, then AllEventsManager.StartOpenCapsule on success)
            WinManager.instance.ShowWindow(new CapsuleWindowBuyInfo(capsule, _server.user.bankController.GetCardById("gold1"), _server.user.moneyController, i => view.RunPrediction(i.capsuleType)));
            Frames(10);
            Assert.True(WinManager.instance.IsWindowOpened(window.windowType));
            window.GetComponentInChildren<CapsuleWindowButton>().OnButtonClick();
            Frames(10);
            Assert.Equal(!bought, WinManager.instance.IsWindowOpened(window.windowType));
            Assert.Equal(soft - (bought ? 500 : 0), _server.user.moneyController.money.GetValue(MoneyData.EType.soft));
            Assert.Equal(shortfall, _server.needMoney.Select(m => m.value).SingleOrDefault());
            var shown = (CapsuleBonusInfo)bonusWindow.info;
            Assert.Equal(bought, shown != null);
            if (!bought)
                return;

            Assert.Same(capsule, shown.capsuleType);
            Assert.Null(shown.eventData);
            Events("all", "bonusCapsule", BonusEvent(21, 2));
            Assert.Equal(21, shown.eventData.eventId);
            view.Dispose();
        }
    }
}
