/*
 * Lays out the bank as a vertical scroll: a time slot, an optional promo pack, then one view per
 * bank category in the controller's order. Init wires the promo controller, every category view
 * and the daily offer listener, and lays out once. Layout runs again whenever cards, promo
 * visibility or the daily offer height change. The ScrollTo methods hand the completion callback
 * to the scroll, or call it at once when the target is hidden or missing.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model.Bank;
using CasualPoker.View.Capsules;
using UnityEngine;
using Utils.Ngui;


namespace CasualPoker.View.Bank {
  public class BankScreen : MonoBehaviour {
    [Serializable]
    public class Category {
      public EBankCategory category;
      public BankCardsCategory view;
    }

    [SerializeField] protected CapsuleTimeSlotController _timeSlotController;
    [SerializeField] protected PromoPackView _promoView;
    [SerializeField] protected Category[] _allCategories;
    [SerializeField] protected UIScrollView _mainScroll;
    [SerializeField] protected ScrollContentBorderView _borderViewPrefab;

    private IBankController _bankController;
    private PromoPackViewController _promoPackViewController;


    public CapsuleTimeSlotController timeSlotController {
      get { return _timeSlotController; }
    }


    public void Init(OfferDailyListener odLisnser, IBankController bc, IGameDataController gd, IMoneyController mc, BankCardEventListener el) {
      _bankController = bc;
      _promoView.Init(gd, mc, el);
      // Creating the controller already activates or hides the promo view, so its height is known
      // before the first layout.
      _promoPackViewController = new PromoPackViewController(_promoView, bc, EPromo.bankOffer);
      _promoPackViewController.VisibilityChangedEvent += OnHeightChangedEvent;

      foreach (Category cat in _allCategories) {
        cat.view.Init(cat.category, gd, mc, el);
      }

      // Only the daily offer category takes the listener; a view of another type is skipped.
      BankOfferDailyCategory offerView = FindCategory(EBankCategory.offerDaily) as BankOfferDailyCategory;
      if (offerView != null) {
        offerView.InitEventListener(odLisnser);
        offerView.HeightChangedEvent += OnHeightChangedEvent;
      }

      UpdateCategories();

      _bankController.OnCardsUpdated += OnBankCardsUpdated;

      ScrollContentBorderView borderView = base.transform.AddChildSimple(_borderViewPrefab);
      borderView.Init(_mainScroll);
    }

    /// <summary>
    /// With no active promo there is nothing to scroll to, so the callback runs at once.
    /// </summary>
    public void ScrollToPromo(SpringPanel.OnFinished onComplete) {
      if (_promoView.isActivated) {
        ScrollTo(_promoView.transform, onComplete);
      } else {
        onComplete();
      }
    }

    public void ScrollTo(EBankCategory cat, SpringPanel.OnFinished onComplete) {
      BankCardsCategory catView = FindCategory(cat);
      if (catView == null || !catView.gameObject.activeSelf) {
        onComplete();
        return;
      }

      ScrollTo(catView.transform, onComplete);
    }

    private void ScrollTo(Transform t, SpringPanel.OnFinished onComplete) {
      NGUIUtils.ScrollToChild(_mainScroll, t, null, 11, false, onComplete);
    }

    private void OnHeightChangedEvent() {
      UpdateCategories();
    }

    private void OnEnable() {
      _mainScroll.ResetPosition();
    }

    private void OnDestroy() {
      // The check covers a screen destroyed before Init ran.
      if (_bankController != null) {
        _bankController.OnCardsUpdated -= OnBankCardsUpdated;
        _promoPackViewController.Dispose();
      }
    }


    private void OnBankCardsUpdated() {
      UpdateCategories();
    }

    private void UpdateCategories() {
      _mainScroll.ResetPosition();
      // Example: a time slot of 80, an active promo of 300 and categories of heights 200 and 150
      // put the first category at y -380 and the second at -580.
      float y = -_timeSlotController.height;
      foreach (Category cat in _allCategories) {
        cat.view.gameObject.SetActive(false);
      }

      if (_promoView.isActivated) {
        y -= _promoView.height;
      }

      foreach (BankCategory cat in _bankController.allCards) {
        BankCardsCategory catView = FindCategory(cat.category);
        if (catView == null) {
          NorleTia.Log.Error("[BankScreen] can't find view for category: " + cat.category);
          continue;
        }

        catView.gameObject.SetActive(true);

        // The daily offer category has already chosen its timer or normal height, since its
        // listener is set before the first layout.
        catView.transform.SetPosY(y);
        catView.SetCards(cat.cards);

        y -= catView.height;
      }

      _mainScroll.ResetPosition();
    }

    private BankCardsCategory FindCategory(EBankCategory cat) {
      foreach (Category c in _allCategories) {
        if (c.category == cat) {
          return c.view;
        }
      }

      return null;
    }

  }
}
