/*
 * Shows one bank category as a titled grid of card views that are reused between updates. Init
 * must run before SetCards, since it creates the view list. SetCards grows the list only when more
 * cards arrive, hides surplus views and repositions the grid.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model.Bank;
using UnityEngine;
using Utils.Ngui;


namespace CasualPoker.View.Bank {
  public class BankCardsCategory : MonoBehaviour {
    [SerializeField] protected BankCardView _cardPrefab;
    [SerializeField] protected UILabel _title;
    [SerializeField] protected UIGrid _cardsGrid;
    [SerializeField] protected UIWidget _boundsWidget;

    private IGameDataController _gameData;
    private IMoneyController _moneyController;
    private BankCardEventListener _eventListener;
    private List<BankCardView> _cards;

    /// <summary>
    /// Layout height that the bank screen reads to stack categories.
    /// </summary>
    public int height {
      get { return _boundsWidget.height; }
    }


    public void Init(EBankCategory category, IGameDataController gameData, IMoneyController mc, BankCardEventListener eventListener) {
      _gameData = gameData;
      _moneyController = mc;
      _eventListener = eventListener;

      _title.text = LocalizationHelper.GetBankCategoryName(category);
      _cards = new List<BankCardView>();
    }

    public void SetCards(BankCard[] data) {
      // Example: 3 pooled views and 5 cards give addNum 2, so only the new views at indices 3 and
      // 4 get Init; with fewer cards, nothing is added.
      int addNum = data.Length - _cards.Count;
      if (addNum > 0) {
        _cardsGrid.AddChildren(_cardPrefab, _cards, addNum);

        for (int i = _cards.Count - addNum; i < _cards.Count; i++) {
          _cards[i].Init(_gameData, _moneyController, _eventListener);
        }
      }

      for (int i = 0; i < data.Length; i++) {
        BankCardView view = _cards[i];
        view.gameObject.SetActive(true);
        view.SetCard(data[i]);
      }

      for (int i = data.Length; i < _cards.Count; i++) {
        _cards[i].gameObject.SetActive(false);
      }

      _cardsGrid.Reposition();
    }
  }
}
