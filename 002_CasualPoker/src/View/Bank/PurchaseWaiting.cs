/*
 * Holds a wait window open during one store purchase. BuyProduct subscribes before starting the
 * purchase, and returns null with the window already closed when the store refuses to start it.
 * Dispose closes the window and unsubscribes once; later calls do nothing.
 */
using System;
using CasualPoker.Purchases;
using CasualPoker.View.Windows;


namespace CasualPoker.View.Bank {
  public class PurchaseWaiting : IDisposable {
    private IPurchaseService _purchases;
    private string _cardName;

    private Action _wait;


    public bool inProgress {
      get { return _wait != null; }
    }

    private PurchaseWaiting(IPurchaseService purchases, string cardName) {
      _purchases = purchases;
      _cardName = cardName;

      _wait = WaitWindow.Show();
      _purchases.PurchaseSucceeded += PurchaseSucceededHandler;
      _purchases.PurchaseFailedCritical += PurchaseFailedHandler;
      _purchases.PurchaseFailedNotCritical += PurchaseFailedHandler;
    }

    public static PurchaseWaiting BuyProduct(IPurchaseService purchases, string cardName) {
      // Handlers are attached before the purchase starts, so an immediate result is still seen.
      var res = new PurchaseWaiting(purchases, cardName);

      bool buySucceed = purchases.BuyProduct(cardName);
      if (buySucceed) {
        return res;
      }

      res.Dispose();
      return null;
    }

    public void Dispose() {
      if (!inProgress) {
        return;
      }

      _wait();
      _wait = null;

      _purchases.PurchaseSucceeded -= PurchaseSucceededHandler;
      _purchases.PurchaseFailedCritical -= PurchaseFailedHandler;
      _purchases.PurchaseFailedNotCritical -= PurchaseFailedHandler;
    }

    private void PurchaseSucceededHandler(string cardId) {
      // Success for a different product is ignored; any failure ends the wait, since failure
      // events carry no product id.
      if (cardId != _cardName) {
        return;
      }

      Dispose();
    }

    private void PurchaseFailedHandler() {
      Dispose();
    }

  }
}
