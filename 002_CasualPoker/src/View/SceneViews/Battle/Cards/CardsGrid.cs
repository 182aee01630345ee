/*
 * Base for a row of card slots laid out by an NGUI UIGrid. Init instantiates maxCardsCount
 * CardAnimation children and numbers their positions from startPosition. Registration with the
 * CardKeeper is a separate step, so the owner decides whether all slots or only the first
 * normalCardsCount can be found by position.
 */
using System.Collections.Generic;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public abstract class CardsGrid : MonoBehaviour
	{
		public List<CardAnimation> cards { get { return _cards; } }
		protected abstract int maxCardsCount { get; }
		protected abstract int normalCardsCount { get; }

		[SerializeField]
		protected UIGrid _grid;
		[SerializeField]
		protected CardAnimation cardPrefab;

		private List<CardAnimation> _cards;
		private CardKeeper _keeper;

		protected void Init(CardKeeper keeper, CardAnimationHelper animHelper, ECardPlace place, int startPosition) {
			_keeper = keeper;
			_cards = _grid.AddChildren(cardPrefab, maxCardsCount);
			for (var i = 0; i < _cards.Count; i++) {
				var cp = new CardPosition(place, i + startPosition);
				_cards[i].Init(animHelper, cp);
			}
		}

		/// <summary>
		/// Slots past the end of the list are hidden; the list must not be longer than the number
		/// of slots.
		/// </summary>
		public void ShowCards(IList<AdvancedCard> cards) {
			for (var i = 0; i < cards.Count; i++) {
				_cards[i].SetData(cards[i], false);
			}
			
			for (var i = cards.Count; i < _cards.Count; i++) {
				_cards[i].Hide();
			}
		}
	
		public void Hide() {
			for (var i = 0; i < _cards.Count; i++) {
				_cards[i].Hide();
			}
		}

		public void RegisterAllCards() {
			RegisterCards(maxCardsCount);
		}

		public void RegisterNormalCards() {
			RegisterCards(normalCardsCount);
		}

		public void UnregisterAllCards() {
			foreach (var c in _cards) {
				_keeper.TryUnregisterCard(c);
			}
		}
		
		/// <summary>
		/// Registers the first count slots, starting at index 0.
		/// </summary>
		private void RegisterCards(int count) {
			for (int i = 0; i < count; i++) {
				_keeper.RegisterCard(_cards[i]);
			}
		}

		private void OnDestroy() {
			if (_keeper != null) {
				_keeper = null;
				_cards = null;
			}
		}
	}
}
