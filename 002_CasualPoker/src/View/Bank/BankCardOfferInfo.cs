/*
 * Carries the data for a bank card offer window: the controllers and listener its card view needs,
 * and a card that may be set before or after the window opens. SetCard stores the card and raises
 * OnCardSet so a window that is already shown can fill in. Dispose raises OnDispose when the
 * window clears its state.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model.Bank;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Bank {
  public class BankCardOfferInfo : BaseWindowInfo {
    public readonly IGameDataController gameData;
    public readonly IMoneyController moneyController;
    public readonly BankCardEventListener eventListener;

    public BankCardOfferInfo(IGameDataController gd, IMoneyController mc, BankCardEventListener el) {
      gameData = gd;
      moneyController = mc;
      eventListener = el;
    }

    public BankCard card {
      get;
      private set;
    }

    public event System.Action OnCardSet;
    public event System.Action OnDispose;

    public void SetCard(BankCard c) {
      card = c;
      OnCardSet.Fire();
    }

    public void Dispose() {
      OnDispose.Fire();
    }

    public override WindowType windowType {
      get { return PokerWindowType.Get(EWindowType.BankCardOffer); }
    }

    public override bool isUrgent {
      get { return true; }
    }

    protected override bool isSingle {
      get { return true; }
    }
  }
}
