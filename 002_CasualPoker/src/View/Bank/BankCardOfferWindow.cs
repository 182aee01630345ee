/*
 * Shows one bank card offer in a window and buys it through the window's own button. On show it
 * reads a BankCardOfferInfo and draws the card at once if the card is present; otherwise it waits
 * for the info's OnCardSet. Drawing the card ends the loading state. Clearing state unhooks and
 * disposes the info and destroys the card view, so the next show starts empty.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model.Bank;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Loading;
using UnityEngine;


namespace CasualPoker.View.Bank {
  public class BankCardOfferWindow : PokerWindowWithLoading {
    /// <summary>
    /// Pairs a category with the card prefab used to draw cards of that category.
    /// </summary>
    [Serializable]
    public class CardPrefab {
      public EBankCategory category;
      public BankCardView prefab;
    }

    [SerializeField] protected UnityEngine.Transform _cardParent;
    [SerializeField] protected SceneViews.Common.ResourceComponent _cardPrice;
    [SerializeField] protected CardPrefab[] _cardPrefabs;
    [SerializeField] protected UIButton _buyButton;
    [SerializeField] protected UILabel _cardTitle;
    [SerializeField] protected UILabel _cardDescription;

    private BankCardOfferInfo _info;


    protected override EWindowType pokerWindowType {
      get { return EWindowType.BankCardOffer; }
    }


    protected override void Init() {
      base.Init();
      EventDelegate.Set(_buyButton.onClick, OnBuyButtonClick);
    }

    protected override void onShow(NorleTia.WinSystem.BaseWindowInfo info) {
      base.onShow(info);
      _info = info as BankCardOfferInfo;
      if (_info.card != null) {
        SetCard(_info.card);
        return;
      }

      // The window stays in its loading state until the card arrives and SetCard calls
      // LoadingComplete.
      _info.OnCardSet += OnCardSet;
    }

    protected override void OnClearState() {
      base.OnClearState();

      ClearInfo();
      _cardParent.ClearChildren();
    }

    private void OnCardSet() {
      SetCard(_info.card);
    }

    private void SetCard(BankCard card) {
      BankCardView prefab = null;
      // The first entry with a matching category wins; a category without an entry logs an error
      // and closes the window.
      foreach (CardPrefab cardPrefab in _cardPrefabs) {
        if (cardPrefab.category != card.category) {
          continue;
        }

        prefab = cardPrefab.prefab;
        break;
      }

      if (prefab == null) {
        NorleTia.Log.Error("[BankCardOfferWindow] can't show card category: " + card.category);
        Close();
        return;
      }

      BankCardView cardView = _cardParent.AddChildSimple(prefab, true, true);
      cardView.Init(_info.gameData, _info.moneyController, _info.eventListener);
      // The card view's own click handling is turned off, so buying goes only through the buy
      // button.
      cardView.DisableClicks();
      cardView.SetCard(card);

      _cardPrice.ShowMoney(card, _info.moneyController);
      _cardTitle.text = card.title;
      _cardDescription.text = card.description;

      LoadingComplete();
    }

    private void OnBuyButtonClick() {
      // Real-money cards go through the store purchase flow; other prices are spent from in-game
      // funds. The listener hears of the buy only when TryBuy reports success, and the window
      // closes in every case.
      if (_info.card.price.type == Model.MoneyData.EType.real) {
        PurchaseWaiting.BuyProduct(_info.moneyController.purchases, _info.card.name);
      } else {
        bool res = _info.moneyController.TryBuy(_info.card.price, GenerateBuyPlaceStr());
        if (res) {
          _info.eventListener.OnBuyMoneyCard(_info.card);
        }
      }

      Close();
    }

    private void ClearInfo() {
      if (_info == null) {
        return;
      }

      // Unsubscribing first keeps a disposed info from calling back into this window.
      _info.OnCardSet -= OnCardSet;
      _info.Dispose();
      _info = null;
    }

    private string GenerateBuyPlaceStr() {
      return string.Format("cardOfferWindow_{0}", _info.card.category);
    }
  }
}
