/*
 * Drives one battle card's look through a Unity Animator: base-layer triggers move, flip, show or
 * hide the card, and ACEffectsView runs the effects layer. SetData and HideWithAnimation compare
 * the new AdvancedCard with the one shown and pick at most one fly-in, fly-out or turn trigger.
 * They then compare the card's user and rival effects with those already shown. Triggers go
 * through RunAnimation, which can defer them on the shared Timer, and only the latest pending
 * trigger fires. Init must run before any other call, because _gameObject and the effects animator
 * are set there.
 */
using CasualPoker.Audio;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public class AdvancedCardView : MonoBehaviour
	{
		[SerializeField]
		protected Animator _animator = null;

		[SerializeField]
		protected Transform _mainTrans = null;

		[SerializeField]
		protected ACEffectsView _effectsView = null;

		[SerializeField]
		private WidgetGroup _widgetGroup = null;

		/// <summary>
		/// Trigger waiting for OnSetTrigger, possibly after a timer delay. Null means nothing is
		/// pending.
		/// </summary>
		private int? _trigToSet;

		private AdvancedCard _card;

		private GameObject _gameObject;

		/// <summary>
		/// Set by TurnToBack to mark an opened card that is shown face down. IsCardViewOpened then
		/// treats the card as closed, so the next SetData with an opened card turns it to the
		/// front.
		/// </summary>
		private bool _isArtificialBackShowing;

		private bool _isCombinationHighlightOn;

		public CardView cardView;

		public PlayerColorObjects colorObject;

		public AdvancedCard card
		{
			get
			{
				return _card;
			}
		}

		public Transform mainTrans
		{
			get
			{
				return _mainTrans;
			}
		}

		public ACEffectsView.LastRunAnimation effectsLastAnimation
		{
			get
			{
				return _effectsView.lastRunAnimation;
			}
		}

		public void Init ()
		{
			_gameObject = gameObject;
			_effectsView.Init (_animator);
		}

		public void ResetEffects ()
		{
			_effectsView.ResetEffects ();
		}

		private void OnDestroy ()
		{
			ClearSetTrigger ();
		}

		public void ActivateFlyDepthMode ()
		{
			_widgetGroup.groupDepth = 1;
		}

		public void ActivateStaticDepthMode ()
		{
			_widgetGroup.groupDepth = 0;
		}

		public void BlinkWonAnimation (bool isUser)
		{
			colorObject.ColorTo (isUser);
			RunAnimation (AdvancedCardViewHashes.won);
		}

		public void ShowBattleCombination (bool value)
		{
			// A trigger is set only when the state changes, so repeated calls with the same value
			// don't replay the highlight or the glow sound.
			if (_isCombinationHighlightOn == value)
				return;
			_isCombinationHighlightOn = value;
			_animator.SetTrigger (_isCombinationHighlightOn ? AdvancedCardViewHashes.battleCombinationOn : AdvancedCardViewHashes.battleCombinationOff);
			if (_isCombinationHighlightOn)
			{
				CPAudioController.PlayEvent (EEventTag.BattleCardGlow);
			}
		}

		public void FadeIn ()
		{
			RunAnimation (AdvancedCardViewHashes.fadeIn);
		}

		public void TurnToFront ()
		{
			_isArtificialBackShowing = false;
			RunAnimation (AdvancedCardViewHashes.turnToFront);
			CPAudioController.PlayEvent (EEventTag.BattleCardFlip);
		}

		public void TurnToBack ()
		{
			_isArtificialBackShowing = true;
			RunAnimation (AdvancedCardViewHashes.turnToBack);
			CPAudioController.PlayEvent (EEventTag.BattleCardFlip);
		}

		public void LeaveAnimatorBaseLayerOnly ()
		{
			// Starts at 1 so layer 0, the base layer, keeps its weight while every other layer is
			// set to 0.
			for (int i = 1; i < _animator.layerCount; i++)
			{
				_animator.SetLayerWeight (i, 0);
			}
		}

		public void SetDataWithoutAnimation (AdvancedCard adCard)
		{
			_card = adCard;

			if (_card != null)
				cardView.SetCard (_card.card);

			// Clears effect triggers queued earlier, so the instant state isn't followed by a
			// stale effect animation.
			AdvancedCardViewHashes.ResetEffectsLayerTriggers (_animator);
			if (adCard == null)
			{
				cardView.ShowBack ();
				RunAnimation (AdvancedCardViewHashes.hideInstant);
			}
			else
			{
				cardView.ShowValue ();
				RunAnimation (AdvancedCardViewHashes.showInstant);
			}
			// Effects are applied with animations off, so the overlays appear at once.
			SetEffectsInstantly ();
		}

		/// <summary>
		/// Expects a non-null card, because _card is read after the swap. Removing a card goes
		/// through HideWithAnimation.
		/// </summary>
		public void SetData (AdvancedCard adCard, float animationDelay, bool runAttentionEffect)
		{
			RunAnimationAndSetCard (adCard, animationDelay, runAttentionEffect);
			cardView.SetCard (_card.card);
		}

		public void HideWithAnimation (float animationDelay)
		{
			RunAnimationAndSetCard (null, animationDelay, false);
		}

		public void Hide ()
		{
			// Clears all state so a pooled view starts fresh. The pending trigger is dropped, the
			// effects are reset, and the animator is advanced one frame while the object is still
			// active, so the effectsDefault trigger set by ResetEffects can be consumed before the
			// object is disabled.
			_isCombinationHighlightOn = false;
			_card = null;
			ClearSetTrigger ();
			ResetEffects ();
			_animator.Update (Time.deltaTime);
			_gameObject.SetActive (false);
		}

		public void RunBurnEffect ()
		{
			_effectsView.RunBurnEffect ();
		}

		/// <summary>
		/// Has no callers in code. UsedImplicitly marks it as invoked by name, such as from an
		/// animation event.
		/// </summary>
		[UsedImplicitly]
		private void AnimCall_ShowBack ()
		{
			cardView.ShowBack ();
		}

		[UsedImplicitly]
		private void AnimCall_ShowFace ()
		{
			cardView.ShowValue ();
		}

		/// <summary>
		/// Picks at most one base trigger. Going from no card to a card flies in, and from a card
		/// to none flies out; in both cases the relevant card's isOpened chooses front or back.
		/// Going from card to card turns only when isOpened differs from the side shown. Example: a
		/// closed card is shown and the new card is opened with a user Peep effect, so no trigger
		/// is set but the flip sound still plays.
		/// </summary>
		private void RunAnimationAndSetCard (AdvancedCard newCard, float delay, bool runAttentionEffect)
		{
			int? trigger = null;
			if (_card == null)
			{
				if (newCard != null)
				{
					if (newCard.card.isOpened)
					{
						trigger = AdvancedCardViewHashes.flyInFront;
					}
					else
					{
						trigger = AdvancedCardViewHashes.flyInBack;
					}
				}
			}
			else if (newCard == null)
			{
				if (_card.card.isOpened)
				{
					trigger = AdvancedCardViewHashes.flyOutFront;
				}
				else
				{
					trigger = AdvancedCardViewHashes.flyOutBack;
				}
			}
			else if (newCard.card.isOpened != IsCardViewOpened ())
			{
				if (newCard.card.isOpened)
				{
					bool hasPeep = ArrayHelper.Exists (newCard.userEffects, ECardEffect.Peep);
					if (!hasPeep)
					{
						trigger = AdvancedCardViewHashes.turnToFront;
					}
				}
				else
				{
					trigger = AdvancedCardViewHashes.turnToBack;
				}
				CPAudioController.PlayEvent (EEventTag.BattleCardFlip);
			}
			// Cleared only after the comparison above, which reads it through IsCardViewOpened, so
			// any new card shows its real side.
			_isArtificialBackShowing = false;
			_card = newCard;
			if (trigger != null)
				RunAnimation ((int)trigger, delay);
			UpdateEffectsView (trigger, runAttentionEffect);
		}

		private bool IsCardViewOpened ()
		{
			return _card.card.isOpened && !_isArtificialBackShowing;
		}

		private void UpdateEffectsView (int? newTrigger, bool runAttentionEffect)
		{
			// Effects are left as they are while the card flies out. The attention effect runs
			// only on a fly-in.
			if (AdvancedCardViewHashes.IsHidingTrigger (newTrigger))
				return;
			if (runAttentionEffect && AdvancedCardViewHashes.IsAppearingTrigger (newTrigger))
			{
				_effectsView.RunAttentionEffect ();
			}
			UpdateEffectsWithAnimations ();
		}

		private void RunAnimation (int trigger)
		{
			RunAnimation (trigger, 0);
		}

		private void UpdateEffectsWithAnimations ()
		{
			UpdateEffects (true);
		}

		private void SetEffectsInstantly ()
		{
			UpdateEffects (false);
		}

		private void UpdateEffects (bool runAnimations)
		{
			ECardEffect[] userEffects;
			ECardEffect[] rivalEffects;
			GetEffects (out userEffects, out rivalEffects);
			_effectsView.ApplyEffects (userEffects, rivalEffects, runAnimations);
		}

		private void GetEffects (out ECardEffect[] userEffects, out ECardEffect[] rivalEffects)
		{
			if (_card == null)
			{
				userEffects = AdvancedCard.EMPTY_LIST;
				rivalEffects = AdvancedCard.EMPTY_LIST;
			}
			else
			{
				userEffects = _card.userEffects;
				rivalEffects = _card.rivalEffects;
			}
		}

		/// <summary>
		/// Activates the object so a hidden pooled view can animate. Base triggers are reset and
		/// any earlier delayed call is removed, so only this trigger fires. A delay of 0.01 seconds
		/// or less fires at once.
		/// </summary>
		private void RunAnimation (int trigger, float delay)
		{
			_gameObject.SetActive (true);
			AdvancedCardViewHashes.ResetAllBaseLayerTriggers (_animator);
			ClearSetTrigger ();
			_trigToSet = trigger;
			if (delay > 0.01f)
			{
				Singleton<Timer>.instance.AddDelayCall (OnSetTrigger, delay);
			}
			else
			{
				OnSetTrigger ();
			}
		}

		/// <summary>
		/// Also called from OnDestroy, so the shared Timer keeps no callback into a destroyed view.
		/// </summary>
		private void ClearSetTrigger ()
		{
			_trigToSet = null;
			Singleton<Timer>.instance.Remove (OnSetTrigger);
		}

		/// <summary>
		/// Reads _trigToSet when the call fires. A ClearSetTrigger between scheduling and firing
		/// leaves it null, and nothing is set.
		/// </summary>
		private void OnSetTrigger ()
		{
			if (_trigToSet != null)
				_animator.SetTrigger ((int)_trigToSet);
		}
	}
}
