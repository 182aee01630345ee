/*
 * Keeps a PromoPackView in step with the bank's promos of one type: the first such promo is shown,
 * and when there is none the view is hidden. It checks once on construction and again on every
 * promo update until disposed. VisibilityChangedEvent fires only when the shown or hidden state
 * flips, not when one promo replaces another.
 */
using System;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Model.Bank;


namespace CasualPoker.View.Bank {
  public class PromoPackViewController : IDisposable {
    private readonly PromoPackView _view;
    private readonly IBankController _bankController;
    private readonly EPromo _promoType;

    public event Action VisibilityChangedEvent;


    public PromoPackViewController(PromoPackView ppv, IBankController bc, EPromo promoType) {
      _view = ppv;

      _bankController = bc;
      _bankController.bankPromos.PromosUpdated += OnPromosUpdated;

      _promoType = promoType;
      UpdatePromoVisibility();
    }

    public void Dispose() {
      _bankController.bankPromos.PromosUpdated -= OnPromosUpdated;
    }

    private void OnPromosUpdated() {
      UpdatePromoVisibility();
    }

    private void UpdatePromoVisibility() {
      var promos = BankControllerHelper.GetPromosOfType(_bankController.bankPromos, _promoType);

      bool prevActivated = _view.isActivated;
      if (promos.Count > 0) {
        _view.Activate(promos[0], _bankController);
      } else {
        _view.Deactivate();
      }

      if (prevActivated != _view.isActivated) {
        VisibilityChangedEvent.Fire();
      }
    }

  }
}
