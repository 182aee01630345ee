/*
 * Manages one player's primary and secondary HandView, both created from the same prefab under
 * separate parents and sharing one ECardPlace. ShowCards splits the incoming cards into one or two
 * hands through HandsCardsData, re-registers slots with the CardKeeper, and then updates each
 * view. A null or empty list hides both hands.
 */
using System.Collections.Generic;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using UnityEngine;
using Utils;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public class HandsController : MonoBehaviour
	{
		public IEnumerable<CardAnimation> allCards {
			get {
				foreach (var ca in _primaryHand.cards) {
					yield return ca;
				}
				foreach (var ca in _secondaryHand.cards) {
					yield return ca;
				}
			}
		}
	
		[SerializeField]
		protected HandView _handViewPrefab;
		[SerializeField]
		protected Transform _primaryParent;
		[SerializeField]
		protected Transform _secondaryParent;

		private HandView _primaryHand;
		private HandView _secondaryHand;
		private HandsCardsData _data;

		public void Init(CardKeeper keeper, CardAnimationHelper animHelper, ECardPlace place) {
			_primaryHand = _primaryParent.AddChildSimple(_handViewPrefab);
			_primaryHand.InitAsPrimaryHand(keeper, animHelper, place);
			
			_secondaryHand = _secondaryParent.AddChildSimple(_handViewPrefab);
			_secondaryHand.InitAsSecondaryHand(keeper, animHelper, place);

			_data = new HandsCardsData();
		}

		public void ShowCards(IList<AdvancedCard> cardsToShow) {
			if (cardsToShow == null || cardsToShow.Count == 0) {
				HideCards();
				return;
			}

			_data.ParseHands(cardsToShow);
			UpdateCardsRegistration();
			
			ShowHand(_primaryHand, _data.firstHand);
			ShowHand(_secondaryHand, _data.secondHand);
		}

		public void HideCards() {
			_primaryHand.Hide();
			_secondaryHand.Hide();
		}

		/// <summary>
		/// Positions overlap: primary slots are 0–3 and secondary slots are 2–5, so registering all
		/// primary slots alongside secondary ones would repeat 2 and 3, which Dictionary.Add
		/// rejects. With a second hand, each view registers only its normal slots (0–1 and 2–3).
		/// Unregistering first clears every key before the new set is added.
		/// </summary>
		private void UpdateCardsRegistration() {
			_primaryHand.UnregisterAllCards();
			_secondaryHand.UnregisterAllCards();
			
			if (_data.hasSecondHand) {
				_primaryHand.RegisterNormalCards();
				_secondaryHand.RegisterNormalCards();
			} else {
				_primaryHand.RegisterAllCards();
			}
		}

		private void ShowHand(HandView hv, IList<AdvancedCard> cards) {
			if (cards == null || cards.Count == 0) {
				hv.Hide();
			} else {
				hv.ShowCards(cards);
			}
		}
	}
}
