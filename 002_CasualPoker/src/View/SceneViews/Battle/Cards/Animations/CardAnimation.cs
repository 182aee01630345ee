/*
 * Drives one card slot in the battle view. It holds at most one pooled AdvancedCardView and
 * parents it under the serialized _movedTrans. It hands the view's motion to CardAnimationHelper
 * and records each started motion in the helper's activeAnimations. SetData takes a view from the
 * pool when the slot is empty and flies it in, or records a turn when the opened state changes,
 * while the Hide variants give the view back to the pool. PopViewForMoving and PushViewForMoving
 * let a view travel between slots without passing through the pool. Init must run before any other
 * call, because the helper and the default parent are captured there.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class CardAnimation : MonoBehaviour
	{
		public CardPosition position { get; private set; }

		/// <summary>
		/// Null while the slot holds no view; otherwise the card the current view shows.
		/// </summary>
		public AdvancedCard card {
			get {
				return _view != null ? _view.card : null;
			}
		}
		
		[SerializeField]
		protected Transform _movedTrans;

		private CardAnimationHelper _helper;
		private AdvancedCardView _view;
		private Transform _defParent;
		private GameObject _movedGameObject;

		/// <summary>
		/// Stores the parent _movedTrans has at this moment, which is where Deselect later returns
		/// it.
		/// </summary>
		public void Init(CardAnimationHelper h, CardPosition p) {
			_helper = h;
			position = p;
			_defParent = _movedTrans.parent;
			_movedGameObject = _movedTrans.gameObject;
		}

		public void TurnToFront() {
			_view.TurnToFront();
			_helper.activeAnimations.AddTurnAnimation(this);
		}

		public void TurnToBack() {
			_view.TurnToBack();
			_helper.activeAnimations.AddTurnAnimation(this);
		}

		public void BlinkWonAnimation(bool isUser) {
			_view.BlinkWonAnimation(isUser);
		}

		public void ShowBattleCombination(bool value) {
			_view.ShowBattleCombination(value);
		}

		public void FadeIn() {
			_view.FadeIn();
		}

		/// <summary>
		/// Flies the current view out, which leaves the slot empty, so the SetData that follows
		/// takes a fresh pooled view and flies in a closed copy of the old card.
		/// </summary>
		public void ReplaceCard() {
			var oldCard = card;
			if (oldCard == null) {
				Debug.LogError("[CardAnimation] Don't have a card to hide");
				return;
			}
			
			Hide();

			var newCard = oldCard.CloneAsClosedCard();
			SetData(newCard, true);
		}

		/// <summary>
		/// Detaches the view without touching its transform; the caller is expected to hand it to
		/// another slot's PushViewForMoving.
		/// </summary>
		public AdvancedCardView PopViewForMoving() {
			if (_view == null) {
				throw new System.Exception("[CardAnimation] Don't have a view to pop");
			}
			
			var v = _view;
			_view = null;
			return v;
		}

		public void PushViewForMoving(AdvancedCardView view) {
			if (_view != null) {
				throw new System.Exception("[CardAnimation] already has a view");
			}
			_view = view;
			// worldPositionStays is true, so the card starts where it stood in its old slot and
			// LocalMoveToZero then slides it to this slot's origin.
			_view.mainTrans.SetParent(_movedTrans, true);
			_helper.LocalMoveToZero(_view.mainTrans);
			_view.ShowBattleCombination(false);
		}
		
		public void SelectTo(Transform selectTarget) {
			SetMovedTransParent(selectTarget);
			_helper.LocalMoveToZero(_movedTrans);
		}
		
		public void Deselect() {
			SetMovedTransParent(_defParent);
			_helper.LocalMoveToZero(_movedTrans);
		}
		
		public void SetDataWithoutAnimation(AdvancedCard adCard) {
			CheckViewIsExists();
			_view.SetDataWithoutAnimation(adCard);
		}

		/// <summary>
		/// Removed cards are only hidden. For an empty slot, the delay returned by Appear is passed
		/// to the view's SetData so the card's own animation waits for the fly-in; for example, a
		/// Board card in slot 2 gets boardAdditionalDelay + 2 * cardStepDelay.
		/// </summary>
		public void SetData(AdvancedCard adCard, bool runAttentionEffect) {
			if (adCard.isRemovedCard) {
				Hide();
				return;
			}
			
			var newView = _view == null;
            var animDelay = 0f;
			if (newView) { // we appear
				CheckViewIsExists();
				animDelay = _helper.Appear(_view, position);
				_helper.activeAnimations.AddMoveAnimation(this, animDelay);
			} else if (card == null || card.card.isOpened != adCard.card.isOpened) {
				_helper.activeAnimations.AddTurnAnimation(this);
			}
            
			_view.SetData(adCard, animDelay, runAttentionEffect);
			if (_view.effectsLastAnimation.effect != ECardEffect.None) {
				_helper.activeAnimations.AddEffectAnimation(this, _view.effectsLastAnimation.isUser);
			}
		}

		public void BurnAndHide() {
			var exists = _view != null;
			if (!exists) {
				return;
			}
			
			// _view is cleared before the delayed pool return is queued, so later calls treat the
			// slot as empty while the burn effect still plays for burnEffectTime.
			AdvancedCardView deletedView = _view;
			_view = null;
			_helper.ReturnViewToPoolWithDelay(deletedView, _helper.burnEffectTime);

			deletedView.ResetEffects();
			deletedView.ShowBattleCombination(false);

			_helper.activeAnimations.AddBurnAnimation(this);
			deletedView.RunBurnEffect();
		}

		public void Hide() {
			var exists = _view != null;
			if (!exists) {
				return;
			}
			
			float delay = _helper.DisappearAndReturnToThePool(_view, position.place);
			HideViewWithAnimation(delay);
		}
		
		public void HideInstant() {
			var exists = _view != null;
			if (!exists) {
				return;
			}
			
			_helper.ReturnViewToPool(_view);
			_view = null;
		}

		private void HideViewWithAnimation(float delay) {
			_view.HideWithAnimation(delay);
			_view.ResetEffects();
			_view.ShowBattleCombination(false);
			
			_view = null;
			_helper.activeAnimations.AddMoveAnimation(this, delay);
		}

		/// <summary>
		/// worldPositionStays is false here, so a pooled view keeps its local pose relative to
		/// _movedTrans.
		/// </summary>
		private void CheckViewIsExists() {
			if (_view == null) {
				_view = _helper.GetViewFromPool();
				_view.mainTrans.SetParent(_movedTrans, false);
				_view.ShowBattleCombination(false);
				NGUITools.MarkParentAsChanged(_movedGameObject);
			}
		}
		
		private void SetMovedTransParent(Transform parent) {
			if (_movedTrans.parent != parent) {
				_movedTrans.SetParent(parent, true);
				// Reparenting while keeping the world position can change the local scale, so it
				// is reset to one.
				_movedTrans.localScale = Vector3.one;
				NGUITools.MarkParentAsChanged(_movedGameObject);
			}
		}
	}
}
