/*
 * Shows the active promo pack in the bank: title, available count, discount, countdown, the pack's
 * cards and a real-money price. Activate fills everything from a BankPromo and starts a one-second
 * countdown; Deactivate stops it and hides the view. isActivated reports whether a promo is held.
 * Clicking buys the promo's bank card as a store product, and the info button opens the capsule
 * window for the pack's capsule card.
 */
using System;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Res;
using CasualPoker.View.Capsules.Wnd;
using JetBrains.Annotations;
using UnityEngine;
using TimeSpan = System.TimeSpan;


namespace CasualPoker.View.Bank {
  public class PromoPackView : BaseBankCardView {
    private const string KEY_AVAILABLE_COUNT = "ET_PROMO_PACK_AVAILABLE_COUNT";


    [SerializeField] protected UILabel _title;
    [SerializeField] protected UILabel _availableCountLabel;
    [SerializeField] protected Color _availableNumColor;
    [SerializeField] protected UILabel _timeLabel;
    [SerializeField] protected UILabel _discountLabel;
    [SerializeField] protected BankCardView _capsuleCardPrefab;
    [SerializeField] protected BankCardView _moneyCardPrefab;
    [SerializeField] protected UIGrid _cardsGrid;
    [SerializeField] protected UIWidget _boundsWidget;

    private BankPromo _promo;
    private IBankController _bankController;


    public int height {
      get { return _boundsWidget.height; }
    }

    public bool isActivated {
      get { return _promo != null; }
    }


    public void Activate(BankPromo promo, IBankController bankController) {
      _promo = promo;
      gameObject.SetActive(true);

      _bankController = bankController;

      _title.text = promo.title;
      string availableTxt = Locale.GetText(KEY_AVAILABLE_COUNT);
      // The %Num% placeholder in the localized text is replaced by the colored count.
      string availableNum = LocalizationHelper.GetColorText(_availableNumColor, _promo.countAvailable.ToString());
      _availableCountLabel.text = availableTxt.Replace("%Num%", availableNum);

      // A discount of 25 shows as 25%.
      _discountLabel.text = string.Format("{0}%", _promo.discount);

      UpdateCards();
      AddTimer();
      // Ticking once now fills the countdown without waiting a full period.
      OnTickTimer();
      OnMoneyUpdated();
    }

    public void Deactivate() {
      // The timer is removed before the promo is cleared, since each tick reads the promo.
      RemoveTimer();
      _promo = null;
      gameObject.SetActive(false);
    }


    private void UpdateCards() {
      // Cards are rebuilt from scratch on each Activate.
      _cardsGrid.transform.ClearChildren();

      foreach (Resource res in _promo.content) {
        if (res.res != EResource.bankcard) {
          UnityEngine.Debug.LogError("[PromoPackView] can only show bankcard resources: " + res.res);
          continue;
        }

        BankCardResource bcRes = res as BankCardResource;
        BankCard bc = _bankController.GetCardById(bcRes.bankCardName);

        if (bc == null) {
          UnityEngine.Debug.LogError("[PromoPackView] can't find card: " + bcRes.bankCardName);
          continue;
        }

        BankCardView prefab;
        // Only capsule and money categories have prefabs. Other cards, non-bankcard resources and
        // unknown ids are logged and skipped.
        if (bc.isCapsuleCategory) {
          prefab = _capsuleCardPrefab;
        } else if (bc.isMoneyCategory) {
          prefab = _moneyCardPrefab;
        } else {
          UnityEngine.Debug.LogError("[PromoPackView] don't have prefab for category: " + bc.category);
          continue;
        }

        BankCardView cardView = _cardsGrid.transform.AddChildSimple(prefab);
        cardView.Init(_gameData, _moneyController, _eventListener);
        // The next calls follow SetCard because a money card's SetCard sets the instant buy state
        // and the base SetCard hides the cross-out. Pack cards show as non-instant, crossed out
        // and unclickable, since the pack is bought as a whole.
        cardView.SetCard(bc);
        cardView.SetInstantBuyState(false);
        cardView.SetCrossOutVisibility(true);
        cardView.DisableClicks();
      }

      _cardsGrid.Reposition();
    }

    [UsedImplicitly]
    public void OnInfoButtonClick() {
      if (_promo == null) {
        return;
      }

      // Uses the first capsule card in the pack content; its bonus supplies the capsule type for
      // the window.
      BankCard capsuleCard = FindCapsuleCard();
      if (capsuleCard == null) {
        UnityEngine.Debug.LogError("[PromoPackView] can't find capsule card in promo: " + _promo.bankCard);
        return;
      }

      var cr = capsuleCard.bonus as CapsuleResource;
      Model.Capsules.CapsuleType ct = _gameData.GetCapsuleById(cr.capsuleTypeId);

      NorleTia.WinSystem.WinManager.instance.ShowWindow(new CapsuleWindowSimpleInfo(ct));
    }

    protected override void OnMoneyUpdated() {
      if (_promo != null) {
        _price.ShowRealPrice(_promo.bankCard, _moneyController);
      }
    }

    protected override void HandleCardClick() {
      if (_promo != null) {
        BuyForReal(_promo.bankCard);
      }
    }

    private void OnEnable() {
      if (_promo != null) {
        // A promo shown while the view was disabled gets its timer back here.
        AddTimer();
      }
    }

    private void OnDisable() {
      RemoveTimer();
    }

    private void AddTimer() {
      // Removing first keeps repeated Activate or OnEnable calls to a single tick.
      RemoveTimer();
      const float UPDATE_PERIOD = 1; // in seconds
      Timer.instance.AddTickTimer(OnTickTimer, UPDATE_PERIOD);
    }

    private void RemoveTimer() {
      Timer.instance.Remove(OnTickTimer);
    }

    /// <summary>
    /// Reads _promo with no null check. The callers add the timer only while a promo is set, and
    /// OnDisable or Deactivate removes it.
    /// </summary>
    private void OnTickTimer() {
      _timeLabel.text = LocalizationHelper.GetFormatTime(_promo.timeRemain.GetTimeToFinishAsInt(), true);
    }

    private BankCard FindCapsuleCard() {
      foreach (Resource res in _promo.content) {
        if (res.res != EResource.bankcard) {
          continue;
        }

        BankCard bc = _bankController.GetCardById((res as BankCardResource).bankCardName);
        if (bc == null) {
          continue;
        }

        if (bc.isCapsuleCategory) {
          return bc;
        }
      }

      return null;
    }

  }
}
