/*
 * Base for clickable bank card views. Init binds the button to HandleCardClick, stores the
 * controllers, and redraws the price whenever money changes or the purchase service reports it is
 * initialized. Each view holds at most one pending real-money purchase, which is disposed on a new
 * buy or on destroy.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.View.SceneViews.Common;
using UnityEngine;
using IGameDataController = CasualPoker.Logic.Controllers.IGameDataController;


namespace CasualPoker.View.Bank {
  public abstract class BaseBankCardView : MonoBehaviour {
    [SerializeField] protected UIButton _button;
    [SerializeField] protected ResourceComponent _price;

    protected CasualPoker.Logic.Controllers.IGameDataController _gameData;
    protected IMoneyController _moneyController;
    protected BankCardEventListener _eventListener;

    private PurchaseWaiting _waiting;


    public void Init(CasualPoker.Logic.Controllers.IGameDataController gameData, IMoneyController mc, BankCardEventListener eventListener) {
      EventDelegate.Set(_button.onClick, HandleCardClick);

      _gameData = gameData;
      _moneyController = mc;
      _moneyController.OnMoneyUpdated += OnMoneyUpdated;
      _moneyController.purchases.Initialized += OnPurchasesInitialized;

      _eventListener = eventListener;
    }

    protected virtual void OnDestroy() {
      NorleTia.Utils.Snippets.Dispose(ref _waiting);

      // Guarded because Init may never have run.
      if (_moneyController != null) {
        _moneyController.OnMoneyUpdated -= OnMoneyUpdated;
        _moneyController.purchases.Initialized -= OnPurchasesInitialized;
      }
    }

    public void DisableClicks() {
      // Expects a Collider on the button object.
      _button.GetComponent<Collider>().enabled = false;
    }

    protected void BuyForReal(string cardId) {
      // Any earlier wait is disposed first; _waiting stays null when the store does not start the
      // purchase.
      NorleTia.Utils.Snippets.Dispose(ref _waiting);
      _waiting = PurchaseWaiting.BuyProduct(_moneyController.purchases, cardId);
    }

    protected abstract void OnMoneyUpdated();

    protected abstract void HandleCardClick();


    private void OnPurchasesInitialized() {
      OnMoneyUpdated();
    }
  }
}
