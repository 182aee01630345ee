/*
 * Shows a card's effects for each side (peep, lock, lock view, ignore combo) by switching overlay
 * objects and setting effects-layer triggers on the Animator passed to Init. ApplyEffects compares
 * the new user and rival effect arrays with the ones stored from the previous call. It hides
 * removed effects and shows added ones, and on request plays an animation and sound for each
 * addition. ResetEffects and the burn-complete callback clear everything and set the default
 * effects trigger. Init must run first, because the lists and the animator are set there.
 */
using System.Collections.Generic;
using CasualPoker.Audio;
using CasualPoker.Model.Battle;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class ACEffectsView : MonoBehaviour
	{
		[SerializeField]
		protected GameObject _userPeep = null;

		[SerializeField]
		protected GameObject _rivalPeep = null;

		[SerializeField]
		protected GameObject _lockObj = null;

		[SerializeField]
		protected GameObject _lockUserPart = null;

		[SerializeField]
		protected GameObject _lockRivalPart = null;

		[SerializeField]
		protected GameObject _rivalLockView = null;

		[SerializeField]
		protected GameObject _userLockView = null;

		[SerializeField]
		protected GameObject _userExclude = null;

		[SerializeField]
		protected GameObject _rivalExclude = null;

		[SerializeField]
		protected Transform _effectsParent = null;

		[SerializeField]
		protected AudioCustomSettings _audioSettings = null;

		private Animator _animator;

		/// <summary>
		/// Effects applied for each side by the last ApplyEffects. The next comparison is made
		/// against these.
		/// </summary>
		private List<ECardEffect> _lastUserEffects;

		private List<ECardEffect> _lastRivalEffects;

		private LastRunAnimation _lastRunAnimation;

		public LastRunAnimation lastRunAnimation
		{
			get
			{
				return _lastRunAnimation;
			}
		}

		public void Init (Animator effectAnimator)
		{
			_animator = effectAnimator;
			_lastUserEffects = new List<ECardEffect> ();
			_lastRivalEffects = new List<ECardEffect> ();
			DisableAllEffects ();
		}

		public void ResetEffects ()
		{
			DisableAllEffects ();
			_lastUserEffects.Clear ();
			_lastRivalEffects.Clear ();
			RunAnimation (AdvancedCardViewHashes.effectsDefault);
		}

		public void RunAttentionEffect ()
		{
			RunAnimation (AdvancedCardViewHashes.attention);
		}

		public void RunBurnEffect ()
		{
			CPAudioController.PlayEvent (EEventTag.CardBurn);
			RunAnimation (AdvancedCardViewHashes.burn);
		}

		[UsedImplicitly]
		private void AnimCall_BurnComplete ()
		{
			ResetEffects ();
		}

		public void ApplyEffects (ECardEffect[] userEffects, ECardEffect[] rivalEffects, bool runAnimations)
		{
			// Reset first, so effect None means no effect animation ran in this call. Rival
			// effects are handled before user effects, and every new trigger clears the
			// effects-layer triggers first. So when both sides gain effects in one call, the last
			// user animation is the trigger left set, and lastRunAnimation records it.
			_lastRunAnimation.Reset ();
			UpdateEffects (_lastRivalEffects, rivalEffects, false, runAnimations);
			UpdateEffects (_lastUserEffects, userEffects, true, runAnimations);
		}

		private void UpdateEffects (List<ECardEffect> lastEffects, ECardEffect[] newEffects, bool isUser, bool runAnimations)
		{
			// Example: last [Peep, Lock] and new [Lock, LockView]. Peep is hidden, LockView is
			// shown and animated, Lock is left alone, and [Lock, LockView] is stored.
			foreach (ECardEffect e in lastEffects)
			{
				if (!ArrayHelper.Exists (newEffects, e))
				{
					SetEffectVisibility (e, isUser, false);
				}
			}
			foreach (ECardEffect e in newEffects)
			{
				if (!lastEffects.Contains (e))
				{
					SetEffectVisibility (e, isUser, true);
					if (runAnimations)
					{
						RunAnimation (e, isUser);
					}
				}
			}
			lastEffects.Clear ();
			lastEffects.AddRange (newEffects);
		}

		private void RunAnimation (ECardEffect effect, bool isUser)
		{
			int t = GetTriggerId (effect, isUser);
			// An effect with no trigger plays no sound and doesn't change lastRunAnimation.
			if (t != 0)
			{
				_lastRunAnimation.effect = effect;
				_lastRunAnimation.isUser = isUser;
				PlayEffectSound (effect, isUser);
				RunAnimation (t);
			}
		}

		private void RunAnimation (int trigger)
		{
			AdvancedCardViewHashes.ResetEffectsLayerTriggers (_animator);
			_animator.SetTrigger (trigger);
		}

		private void PlayEffectSound (ECardEffect effect, bool isUser)
		{
			switch (effect)
			{
			case ECardEffect.Peep:
				if (isUser)
					CPAudioController.PlayEvent (EEventTag.BattleCardReveal);
				else
					CPAudioController.PlayEvent (EEventTag.BattleCardRevealRival);
				break;
			case ECardEffect.Lock:
				if (isUser)
					CPAudioController.PlayEventDelayed (EEventTag.BattleCardLockRival, _audioSettings.lockCardUserDelay);
				else
					CPAudioController.PlayEvent (EEventTag.BattleCardLockRival);
				break;
			case ECardEffect.LockView:
				if (isUser)
					CPAudioController.PlayEvent (EEventTag.BattleCardViewLock);
				else
					CPAudioController.PlayEvent (EEventTag.BattleCardViewLockRival);
				break;
			}
		}

		/// <summary>
		/// 0 is the no-trigger result for None and for any effect not listed.
		/// </summary>
		private int GetTriggerId (ECardEffect effect, bool isUser)
		{
			switch (effect)
			{
			case ECardEffect.Peep:
				return isUser ? AdvancedCardViewHashes.peepIn : AdvancedCardViewHashes.peepInRival;
			case ECardEffect.Lock:
				return isUser ? AdvancedCardViewHashes.lockTrigger : AdvancedCardViewHashes.lockRival;
			case ECardEffect.LockView:
				return isUser ? AdvancedCardViewHashes.lockPeepIn : AdvancedCardViewHashes.lockPeepInRival;
			case ECardEffect.IgnoreCombo:
				return !isUser ? AdvancedCardViewHashes.ignoreCombo : AdvancedCardViewHashes.ignoreComboRival;
			}
			return 0;
		}

		private void SetEffectVisibility (ECardEffect effect, bool isUser, bool isVisible)
		{
			switch (effect)
			{
			case ECardEffect.Peep:
				if (isUser)
					_userPeep.SetActive (isVisible);
				else
					_rivalPeep.SetActive (isVisible);
				break;
			case ECardEffect.Lock:
				// The lock object is shared by both sides; only the side part is chosen by isUser.
				_lockObj.SetActive (isVisible);
				if (isUser)
					_lockUserPart.SetActive (isVisible);
				else
					_lockRivalPart.SetActive (isVisible);
				break;
			case ECardEffect.LockView:
				if (isUser)
					_userLockView.SetActive (isVisible);
				else
					_rivalLockView.SetActive (isVisible);
				break;
			case ECardEffect.IgnoreCombo:
				if (!isUser)
					_userExclude.SetActive (isVisible);
				else
					_rivalExclude.SetActive (isVisible);
				break;
			}
		}

		/// <summary>
		/// Turns off every overlay without touching the animator or the stored lists.
		/// </summary>
		private void DisableAllEffects ()
		{
			_userPeep.SetActive (false);
			_rivalPeep.SetActive (false);
			_lockObj.SetActive (false);
			_lockUserPart.SetActive (false);
			_lockRivalPart.SetActive (false);
			_rivalLockView.SetActive (false);
			_userLockView.SetActive (false);
			_userExclude.SetActive (false);
			_rivalExclude.SetActive (false);
		}

		/// <summary>
		/// Names the effect animation started by the most recent ApplyEffects. After Reset, effect
		/// is None.
		/// </summary>
		public struct LastRunAnimation
		{
			public ECardEffect effect;
			public bool isUser;

			public void Reset ()
			{
				effect = ECardEffect.None;
				isUser = false;
			}
		}
	}
}
