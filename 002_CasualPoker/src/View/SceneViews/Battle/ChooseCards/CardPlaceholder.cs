/*
 * Binds a target transform to one card position. Activate looks up the slot in the CardKeeper and
 * moves it under the transform. Deactivate sends the slot back to its default parent and then,
 * depending on the factory method used, leaves it there, hides it with animation, or returns its
 * view to the pool at once. Activate must come before Deactivate, since _card is set only there.
 */
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
	public class CardPlaceholder
	{
		private enum EDeactivateBehaviour
		{
			Deselect,
			Hide,
			InstantHide
		}
		
		public bool isActive { get { return _card != null; } }
		public CardAnimation card { get { return _card; } }

		private readonly CardKeeper _keeper;
		private readonly Transform _trans;
		private readonly CardPosition _position;
		private readonly EDeactivateBehaviour _deactivateBehaviour;
		
		private CardAnimation _card;
		
		private CardPlaceholder(CardKeeper keeper, Transform t, CardPosition p, EDeactivateBehaviour db) {
			_keeper = keeper;
			_trans = t;
			_position = p;
			_deactivateBehaviour = db;
		}

		public static CardPlaceholder CreateDeselected(CardKeeper keeper, Transform t, CardPosition p) {
			return new CardPlaceholder(keeper, t, p, EDeactivateBehaviour.Deselect);
		}
		
		public static CardPlaceholder CreateHide(CardKeeper keeper, Transform t, CardPosition p) {
			return new CardPlaceholder(keeper, t, p, EDeactivateBehaviour.Hide);
		}
		
		public static CardPlaceholder CreateHideInstant(CardKeeper keeper, Transform t, CardPosition p) {
			return new CardPlaceholder(keeper, t, p, EDeactivateBehaviour.InstantHide);
		}

		public void Activate() {
			// The slot is looked up on every activation, so it is whichever CardAnimation is
			// registered at the position at that moment.
			_card = _keeper.FindCard(_position);
			_card.SelectTo(_trans);
		}

		public void Deactivate() {
			_card.Deselect();
			switch (_deactivateBehaviour) {
				case EDeactivateBehaviour.Hide:
					_card.Hide();
					break;
				case EDeactivateBehaviour.InstantHide:
					_card.HideInstant();
					break;
			}
			
			_card = null;
		}
	}
}
