/*
 * One row of the combination table: the localized combination name, up to five card views, and a
 * marker for the selected row.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Cards;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Combinations
{
    public class OneCombinationView : MonoBehaviour 
    {
		private const int MAX_CARDS_COUNT = 5;

		[SerializeField]
		protected CardView _cardPrefab;
		[SerializeField]
		protected UIGrid _grid;
		[SerializeField]
		protected UILabel _combinationName;
		[SerializeField]
		protected GameObject _selectedView;
		
		private List<CardView> _cards;

		public void ShowCombination(ECombination combination, Card[] cards, bool isSelected)
		{
			_combinationName.text = LocalizationHelper.GetCombinationName(combination);
			
			if (_cards == null)
			{
				// The five card views are created on the first call and reused on every later
				// call.
				_cards = _grid.AddChildren(_cardPrefab, MAX_CARDS_COUNT);
			}
			
			for (int i = 0; i < _cards.Count; ++i)
			{
				CardView cardView = _cards[i];
				// Views past the number of given cards are hidden; if more than five cards are
				// given, the extra ones are not shown.
				cardView.gameObject.SetActive(i < cards.Length);
				if (i < cards.Length)
				{
					cardView.SetCardAndUpdate(cards[i]);
				}
			}

			_selectedView.SetActive(isSelected);
		}
    }
}
