/*
 * Shared motion and pooling service for every CardAnimation. It takes views from and returns them
 * to the ACViewPool. It builds the DOTween moves that fly a card in from _appearPosition, or out
 * to a random point between the two disappear points. Timing comes from the CardAnimationSettings
 * asset, and start delays are staggered by place and slot so the cards in a row arrive one after
 * another. Init must be called before activeAnimations is used, because the CardActiveAnimations
 * instance is created there.
 */
using CasualPoker.Audio;
using CasualPoker.Model.Battle.Anim;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class CardAnimationHelper : MonoBehaviour
	{
		public float burnEffectTime { get { return _settings.burnEffectTime; } }
	
		[SerializeField]
		protected Transform _appearPosition;
		[SerializeField]
		protected Transform _disappearPosition;
		[SerializeField]
		protected Transform _disappearPosition2;
		[SerializeField]
		protected CardAnimationSettings _settings;
		[SerializeField]
		protected Transform _dissappearParent;
		[SerializeField]
		protected ACViewPool _pool;

		public CardActiveAnimations activeAnimations { get { return _activeAnimations; } }
		
		private CardActiveAnimations _activeAnimations;

		public void Init() {
			_activeAnimations = new CardActiveAnimations(_settings);
		}
		
		public AdvancedCardView GetViewFromPool() {
			return _pool.GetObject();
		}
		
		public void ReturnViewToPool(AdvancedCardView view) {
			view.mainTrans.DOKill();
			_pool.ReturnObject(view);
		}

		/// <summary>
		/// A dummy tween of the given length acts as a timer. Its id is the view's transform, so a
		/// later DOKill on that transform, such as the one in ReturnViewToPool or
		/// DisappearAndReturnToThePool, cancels the pending pool return.
		/// </summary>
		public void ReturnViewToPoolWithDelay(AdvancedCardView view, float delay) {
			view.mainTrans.DOKill();
			
			var tween = DOTween.To(() => 1, value => {}, 1, delay);
			tween.SetId(view.mainTrans);
			tween.OnComplete(() => {
				_pool.ReturnObject(view);
			});
		}

		/// <summary>
		/// Sets the world position to the appear point, then tweens the view to its parent's origin
		/// after GetDelay. It returns that delay so the caller can hold back the card's own
		/// animation by the same amount.
		/// </summary>
		public float Appear(AdvancedCardView view, CardPosition cardPos) { 
			view.ActivateFlyDepthMode();
			view.mainTrans.position = _appearPosition.position;
			var localMove = LocalMoveToZeroInternal(view.mainTrans);
			
			var appearDelay = GetDelay(cardPos);
			localMove.SetDelay(appearDelay);
			localMove.OnComplete(() => {
				view.ActivateStaticDepthMode();
				PlayerCardFlySound();
			});

			return appearDelay;
		}

		/// <summary>
		/// Returns the start delay for the place, so CardAnimation records the same value for its
		/// move.
		/// </summary>
		public float DisappearAndReturnToThePool(AdvancedCardView view, ECardPlace place) {
			var delay = GetStartDelay(place);
			DisappearAndReturnToThePool(view, delay);
			return delay;
		}
		
		public void DisappearAndReturnToThePool(AdvancedCardView view, float delay) {
			view.ActivateFlyDepthMode();
			view.mainTrans.DOKill();
			// Keeping the world position leaves the card where it is on screen; the target point
			// is converted into the disappear parent's local space because DOLocalMove works in
			// local coordinates.
			view.mainTrans.SetParent(_dissappearParent, true);
			
			var disappearPos = GetDisappearPos();
			var pos = _dissappearParent.InverseTransformPoint(disappearPos);
			var tween = view.mainTrans.DOLocalMove(pos, _settings.moveTime);
			tween.SetEase(_settings.moveEasing);
			tween.SetDelay(delay);
			tween.OnStart(PlayerCardFlySound);
			tween.OnComplete(() => {
				_pool.ReturnObject(view);
			});
		}

		public void LocalMoveToZero(Transform t) {
			LocalMoveToZeroInternal(t);
		}

		private Tweener LocalMoveToZeroInternal(Transform t) {
			t.DOKill();
			var tween = t.DOLocalMove(Vector3.zero, _settings.moveTime);
			tween.SetEase(_settings.moveEasing);
			return tween;
		}

		private Vector3 GetDisappearPos() {
			var pos1 = _disappearPosition.position;
			var pos2 = _disappearPosition2.position;
			return Vector3.Lerp(pos1, pos2, Random.value);
		}

		/// <summary>
		/// Example: a Board card in slot 3 waits boardAdditionalDelay + 3 * cardStepDelay, and an
		/// Opponent card in slot 1 waits 0.5 * cardStepDelay + cardStepDelay.
		/// </summary>
		private float GetDelay(CardPosition cardPos) {
			var startDelay = GetStartDelay(cardPos.place);			
			var posDelay = GetPosDelay(cardPos);
			return startDelay + posDelay;
		}

		/// <summary>
		/// Any place other than Board and Opponent starts with no extra delay.
		/// </summary>
		private float GetStartDelay(ECardPlace place) {
			switch (place) {
				case ECardPlace.Board:
					return _settings.boardAdditionalDelay;
				case ECardPlace.Opponent: // HACK: we need a delay animation if user card dissapear before an opponent
					return _settings.cardStepDelay * 0.5f;
			}
			return 0;
		}
        
		private float GetPosDelay(CardPosition cardPos) {
			if (cardPos.place == ECardPlace.User) {
				// The user's hand cards get a random delay in [0, hideDelayRandomRange) instead of a stagger
				// by slot index.
				return Random.value * _settings.hideDelayRandomRange;
			}
			return cardPos.position * _settings.cardStepDelay;
		}
		
		private void PlayerCardFlySound() {
			CPAudioController.PlayEvent(EEventTag.BattleCardFly);
		}
	}
}
