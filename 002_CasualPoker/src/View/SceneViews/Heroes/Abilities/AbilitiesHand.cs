/*
 * Shows a hero's hand of ability cards in grid slots and lets the player bring in an outside card
 * by dragging or clicking. TrySwapCard spawns the outside card at its own anchor and puts every
 * card into drag mode. Drag events from the cards track which card is hovered, and on release the
 * dragged card and the hovered card trade slots in _cards. Once an exchange involves the outside
 * card, the swap ends: the card left outside is deactivated, the new order goes out through
 * OnHandUpdated if any slots were exchanged, and OnSwapFinished fires. The average mana label is
 * recomputed after data is set and after each swap.
 */
using System.Collections.Generic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.SceneViews.Heroes.Cards;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public class AbilitiesHand : GridAbilitiesContainer
	{
		/// <summary>
		/// Ancher to hold card to swap.
		/// </summary>
		[SerializeField]
		protected Transform _cardToSwapParent;
		
		/// <summary>
		/// Average manat label.
		/// </summary>
		[SerializeField]
		protected UILabel _averageManaLabel;
		
		/// <summary>
		/// Card will mooved to it while dragging.
		/// </summary>
		[SerializeField]
		protected Transform _dragOverParent;
		
		/// <summary>
		/// Scroll down to this point after ability use.
		/// </summary>
		[SerializeField]
		protected Transform _scrollToTarget;
		
		private DragAbilityCard _cardToSwap;
		private DragAbilityCard _draggingCard;
		private DragAbilityCard _dragOverCard;

		/// <summary>
		/// Index i in this list matches _slots[i]; SwitchDraggingCards and SendUpdateHand rely on
		/// that. The outside card is never added here.
		/// </summary>
		private List<DragAbilityCard> _cards; //cards in order, to simplify dragging
		/// <summary>
		/// Set by every slot exchange and cleared when sent, so FinishSwap raises OnHandUpdated
		/// only when the order changed.
		/// </summary>
		private bool _needSendUpdateHand;

		public event System.Action OnSwapFinished;
		public event System.Action<string[]> OnHandUpdated;

		public Transform scrollToTarget { get { return _scrollToTarget; } }

		public override void Init(System.Action<Transform> scrollTo)
		{
			base.Init(scrollTo);
			_cards = new List<DragAbilityCard>();
		}

		public override void SetData(HeroCardData heroCardData)
		{
			// During a swap the new data is only stored; the cards are not rebuilt.
			if (_cardToSwap != null)
			{ //cant update while swaping
				_data = heroCardData;
				return;
			}
			
			base.SetData(heroCardData);
			
			// Cards are placed in heroHand order. GetNeedSlotsCount returns this same length, so
			// each index i has a slot.
			string[] itemKeys = heroCardData.userData.heroHand;
			for(var i = 0; i < itemKeys.Length; i++)
			{
				var card = ActivateCard(itemKeys[i], _slots[i]) as DragAbilityCard;
				_cards.Add(card);
			}

			UpdateAverageManaValue();
		}

		public void TrySwapCard(string abilityId)
		{
			// Cleared so that a swap ending with no exchange sends nothing.
			_needSendUpdateHand = false;
			_cardToSwap = ActivateCard(abilityId, _cardToSwapParent) as DragAbilityCard;
			_cardToSwap.isInHand = false;
			_cardToSwap.SetDragMode(true);
			SetDragModeToCards(true);
		}
		
		protected override void ResetAll()
		{
			_draggingCard = null;
			_dragOverCard = null;
			_cards.Clear();
			
			base.ResetAll();
		}
		
		/// <summary>
		/// Deactivated cards go back to the pool transform instantly.
		/// </summary>
		protected override void OnCardDeactivated(AbilityCard cardView)
		{
			(cardView as DragAbilityCard).MoveTo(_poolTransform, true);
		}
		
		protected override int GetNeedSlotsCount()
		{
			return _data.userData.heroHand.Length;
		}
		
		protected override void OnCardCreated(AbilityCard cardView)
		{
			base.OnCardCreated(cardView);
			var ac = (cardView as DragAbilityCard);
			ac.SetOverParent(_dragOverParent);
			ac.isInHand = true;
			ac.OnDrag += OnDrag;
			ac.OnDragStart += OnDragStart;
			ac.OnDragEnd += OnDragEnd;
			ac.OnDragClick += OnDragClick;
		}

		private void SetDragModeToCards(bool value)
		{
			foreach (var card in _cards)
				card.SetDragMode(value);
		}
		
		private void OnDragStart(DragAbilityCard ac)
		{
			_draggingCard = ac;
		}

		/// <summary>
		/// On release, a hovered card means the two trade slots; otherwise the dragged card
		/// animates back. The hover state is cleared only after the swap check has read it.
		/// </summary>
		private void OnDragEnd(DragAbilityCard ac)
		{
			if (_dragOverCard != null)
			{
				SwitchDraggingCards();
			}
			else
			{
				ReturnDraggingCardToItsSlot(false);
			}
			
			CheckToFinishSwap();
			
			_dragOverCard = null;
			_draggingCard = null;
		}
		
		/// <summary>
		/// Clicking a hand card replays a full drag of the outside card onto it, so the two trade
		/// places and the swap ends.
		/// </summary>
		private void OnDragClick(DragAbilityCard ac)
		{
			//if click on cardToSwap - toggle to hand without swapping
			if (ac == _cardToSwap)
			{
				FinishSwap();
			}
			else
			{ //simulate swap
				OnDragStart(_cardToSwap);
				_dragOverCard = ac;
				OnDragEnd(_cardToSwap);
			}
		}

		private void CheckToFinishSwap()
		{
			// Rearranging two hand cards keeps the swap open; only an exchange with the outside
			// card finishes it.
			if (_draggingCard == _cardToSwap || _dragOverCard == _cardToSwap)
			{
				TryFinishSuccessSwap();
				FinishSwap();
			}
		}

		public void FinishSwap()
		{
			if (_needSendUpdateHand)
			{
				_needSendUpdateHand = false;
				SendUpdateHand();
			}
			
			SetDragModeToCards(false);

			// Here _cardToSwap is whichever card ended up outside, which may be the hand card that
			// was pushed out.
			DeactivateCard(_cardToSwap.data.id);
			_cardToSwap = null;
			
			UpdateAverageManaValue();
			
			OnSwapFinished.Fire();
		}

		private void TryFinishSuccessSwap()
		{
			// The outside card of the pair is marked as in hand, and the other card becomes
			// _cardToSwap, so FinishSwap deactivates it. Example: outside card X dropped on hand
			// card B at index 2 puts X in slot 2, leaves B unmoved, and then deactivates B.
			if (_draggingCard == null || _dragOverCard == null)
				return;
			
			if (_draggingCard == _cardToSwap)
			{
				_draggingCard.isInHand = true;
				_cardToSwap = _dragOverCard;
			}
			else if (_dragOverCard == _cardToSwap)
			{
				_dragOverCard.isInHand = true;
				_cardToSwap = _draggingCard;
			}
		}
		
		private void OnDrag(DragAbilityCard ac)
		{
			// DragOut and DragOver are sent only when the hovered card changes, not on every drag
			// frame.
			var overCard = FindDragOverCard();
			if (overCard != _dragOverCard)
			{
				if (_dragOverCard != null)
				{
					_dragOverCard.DragOut();
				}
				
				_dragOverCard = overCard;
				if (_dragOverCard != null)
				{
					_dragOverCard.DragOver();
				}
			}
		}
		
		private DragAbilityCard FindDragOverCard()
		{
			foreach (var kv in _activeCards)
			{
				if (_draggingCard == kv.Value) continue;
				var cardView = kv.Value as DragAbilityCard;
				if (cardView.CheckIsMouseOver())
				{
					return cardView;
				}
			}
			
			if (_draggingCard != _cardToSwap && _cardToSwap.CheckIsMouseOver())
				return _cardToSwap; //while swaping cards, cardToSwap new position is near empty slot
			
			return null;
		}
		
		private void SwitchDraggingCards()
		{
			// IndexOf gives -1 for the outside card, so MoveCardToIndex skips moving the card that
			// would go to its slot.
			var draggingIndex = _cards.IndexOf(_draggingCard);
			var overIndex = _cards.IndexOf(_dragOverCard);
			
			_dragOverCard.DragOut();

			MoveCardToIndex(_draggingCard, overIndex, false);
			MoveCardToIndex(_dragOverCard, draggingIndex, false);
			
			_needSendUpdateHand = true;
		}

		private void MoveCardToIndex(DragAbilityCard ac, int index, bool instant)
		{
			// A negative index means the card is not in the hand list, so it stays where it is.
			if (index >= 0)
			{
				ac.MoveTo(_slots[index], instant);
				_cards[index] = ac;
			}
		}
		
		private void ReturnDraggingCardToItsSlot(bool instant)
		{
			var draggingIndex = _cards.IndexOf(_draggingCard);
			MoveCardToIndex(_draggingCard, draggingIndex, instant);
		}
		
		private void SendUpdateHand()
		{
			// Ids are collected in slot order, which is the new hand order.
			var newHand = new string[_cards.Count];
			for (int i = 0; i < _cards.Count; i++)
			{
				newHand[i] = _cards[i].data.id;
			}
			
			OnHandUpdated.Fire(newHand);
		}
		
		public void UpdateAverageManaValue()
		{
			int manaSum = 0;
			int manaCount = 0;
			
			foreach (var kv in _activeCards)
			{
				var price = kv.Value.data.usePrice;
				if (price.type == AbilityUsePrice.EType.mana)
				{
					manaSum += price.value;
					++manaCount;
				}
			}
			
			// With no mana-priced cards this is 0f/0f, which is NaN; NaN > 0 is false, so the
			// label shows "0". Mana costs 2 and 3 give 2.5 and the label "2.5".
			var averageMana = (float)manaSum / (float)manaCount;
			_averageManaLabel.text = averageMana > 0 ? averageMana.ToString("F1") : "0";
		}
	}
}
