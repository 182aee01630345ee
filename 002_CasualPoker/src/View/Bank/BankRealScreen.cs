/*
 * Builds the bank screen inside its capsule. It creates and registers the daily offer and time
 * listeners, instantiates the screen prefab, and passes it the user's bank, money and game data
 * controllers along with a card event listener. The time slot controller is set up after the
 * screen exists, since it belongs to the screen.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.View.Capsules;
using CasualPoker.View.Permanent;


namespace CasualPoker.View.Bank {
  public class BankRealScreen : CapsuleBaseRealView {
    [UnityEngine.SerializeField] protected BankScreen _screenPrefab;

    protected override void InitAll(MainController mc) {
      UserController uc = mc.userController;

      var offerListener = new OfferDailyListener();
      RegisterListener(offerListener);

      var cardEventListener = new RealCardEventListener(mc.commandDispatcher, MainViewController.instance.allEventsManager);

      BankScreen screen = transform.AddChildSimple(_screenPrefab);
      screen.Init(offerListener, uc.bankController, mc.gameDataController, uc.moneyController, cardEventListener);

      var timeController = new CapsuleTimeController(null, mc.commandDispatcher);
      RegisterListener(timeController);
      screen.timeSlotController.Init(timeController, PermanentViewManager.instance.hintManager, mc.gameDataController);
    }
  }
}
