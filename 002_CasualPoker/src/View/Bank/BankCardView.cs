/*
 * Base for bank cards that show a BankCard with a price and buy it on click. SetCard hides the
 * cross-out mark and redraws the price. Subclasses decide what happens after a buy with in-game
 * money.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Bank;
using UnityEngine;


namespace CasualPoker.View.Bank {
  public abstract class BankCardView : BaseBankCardView {
    [SerializeField] protected GameObject _instantBuyView;
    [SerializeField] protected GameObject _notInstantBuyView;

    [SerializeField] protected Color _instantPriceColor;
    [SerializeField] protected Color _notInstantPriceColor;

    [SerializeField] protected GameObject _crossOutView;

    protected BankCard _card;


    public virtual void SetCard(BankCard bc) {
      SetCrossOutVisibility(false);

      _card = bc;
      OnMoneyUpdated();
    }

    public void SetCrossOutVisibility(bool value) {
      _crossOutView.SetActive(value);
    }

    /// <summary>
    /// Shows exactly one of the two buy views and tints the price to match.
    /// </summary>
    public void SetInstantBuyState(bool value) {
      _instantBuyView.SetActive(value);
      _notInstantBuyView.SetActive(!value);
      _price.SetNormColor(value ? _instantPriceColor : _notInstantPriceColor);
    }

    /// <summary>
    /// Real-price cards start a store purchase. Otherwise TryBuy spends funds with a place tag such
    /// as bankCard_&lt;category&gt;, and the subclass hook runs only on success.
    /// </summary>
    protected override void HandleCardClick() {
      if (_card.price.type == Model.MoneyData.EType.real) {
        BuyForReal(_card.name);
        return;
      }

      bool res = _moneyController.TryBuy(_card.price, GenerateBuyPlaceStr());
      if (res) {
        OnBuyForNotRealMoneySuccess();
      }
    }

    protected override void OnMoneyUpdated() {
      _price.ShowMoney(_card, _moneyController);
    }

    protected abstract void OnBuyForNotRealMoneySuccess();

    private string GenerateBuyPlaceStr() {
      return string.Format("bankCard_{0}", _card.category);
    }
  }
}
