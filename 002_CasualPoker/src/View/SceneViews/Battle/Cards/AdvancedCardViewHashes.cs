/*
 * Holds the Animator trigger names used by card views together with their integer hashes. The
 * hashes are computed once in the static constructor, so callers pass ints instead of strings. The
 * triggers form two groups. The base-layer group moves, flips, shows or hides a card and is reset
 * by ResetAllBaseLayerTriggers. The effects-layer group covers peep, lock, exclude, burn,
 * attention and default, and is reset by ResetEffectsLayerTriggers. Two helpers tell
 * AdvancedCardView whether a nullable trigger hides or shows the card.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public static class AdvancedCardViewHashes
	{
		/// <summary>
		/// Each string must match a trigger parameter name in the card's Animator controller. A
		/// mismatched name hashes to a parameter the animator doesn't have.
		/// </summary>
		private const string FLY_IN_FRONT = "FlyInFront";

		private const string FLY_IN_BACK = "FlyInBack";

		private const string FLY_OUT_FRONT = "FlyOutFront";

		private const string FLY_OUT_BACK = "FlyOutBack";

		private const string TURN_TO_FRONT = "TurnToFront";

		private const string TURN_TO_BACK = "TurnToBack";

		private const string WON = "Won";

		private const string SHOW_INSTANT = "ShowInstant";

		private const string HIDE_INSTANT = "HideInstant";

		private const string FADE_IN = "FadeIn";

		private const string ATTENTION = "Attention";

		private const string PEEP_IN = "PeepIn";

		private const string PEEP_IN_RIVAL = "PeepInRival";

		private const string LOCK = "Lock";

		private const string LOCK_RIVAL = "LockRival";

		private const string LOCK_PEEP_IN = "LockPeepIn";

		private const string LOCK_PEEP_IN_RIVAL = "LockPeepInRival";

		/// <summary>
		/// The ignore-combo triggers use the animator names Exclude and ExcludeRival.
		/// </summary>
		private const string IGNORE_COMBO = "Exclude";

		private const string IGNORE_COMBO_RIVAL = "ExcludeRival";

		private const string BURN = "Burn";

		private const string EFFECTS_DEFAULT = "EffectsDefault";

		private const string BATTLE_COMBINATION_ON = "BattleCombinationOn";

		private const string BATTLE_COMBINATION_OFF = "BattleCombinationOff";

		/// <summary>
		/// Runs before the first access to any member, so every hash is ready when read.
		/// </summary>
		static AdvancedCardViewHashes ()
		{
			flyInFront = Animator.StringToHash (FLY_IN_FRONT);
			flyInBack = Animator.StringToHash (FLY_IN_BACK);
			flyOutFront = Animator.StringToHash (FLY_OUT_FRONT);
			flyOutBack = Animator.StringToHash (FLY_OUT_BACK);
			turnToFront = Animator.StringToHash (TURN_TO_FRONT);
			turnToBack = Animator.StringToHash (TURN_TO_BACK);
			won = Animator.StringToHash (WON);
			showInstant = Animator.StringToHash (SHOW_INSTANT);
			hideInstant = Animator.StringToHash (HIDE_INSTANT);
			fadeIn = Animator.StringToHash (FADE_IN);
			attention = Animator.StringToHash (ATTENTION);
			peepIn = Animator.StringToHash (PEEP_IN);
			peepInRival = Animator.StringToHash (PEEP_IN_RIVAL);
			lockTrigger = Animator.StringToHash (LOCK);
			lockRival = Animator.StringToHash (LOCK_RIVAL);
			lockPeepIn = Animator.StringToHash (LOCK_PEEP_IN);
			lockPeepInRival = Animator.StringToHash (LOCK_PEEP_IN_RIVAL);
			ignoreCombo = Animator.StringToHash (IGNORE_COMBO);
			ignoreComboRival = Animator.StringToHash (IGNORE_COMBO_RIVAL);
			burn = Animator.StringToHash (BURN);
			effectsDefault = Animator.StringToHash (EFFECTS_DEFAULT);
			battleCombinationOn = Animator.StringToHash (BATTLE_COMBINATION_ON);
			battleCombinationOff = Animator.StringToHash (BATTLE_COMBINATION_OFF);
		}

		/// <summary>
		/// The setters are private, so only the static constructor assigns the hashes.
		/// </summary>
		public static int flyInFront
		{
			get;
			private set;
		}

		public static int flyInBack
		{
			get;
			private set;
		}

		public static int flyOutFront
		{
			get;
			private set;
		}

		public static int flyOutBack
		{
			get;
			private set;
		}

		public static int turnToFront
		{
			get;
			private set;
		}

		public static int turnToBack
		{
			get;
			private set;
		}

		public static int won
		{
			get;
			private set;
		}

		public static int showInstant
		{
			get;
			private set;
		}

		public static int hideInstant
		{
			get;
			private set;
		}

		public static int fadeIn
		{
			get;
			private set;
		}

		public static int attention
		{
			get;
			private set;
		}

		public static int peepIn
		{
			get;
			private set;
		}

		public static int peepInRival
		{
			get;
			private set;
		}

		public static int lockTrigger
		{
			get;
			private set;
		}

		public static int lockRival
		{
			get;
			private set;
		}

		public static int lockPeepIn
		{
			get;
			private set;
		}

		public static int lockPeepInRival
		{
			get;
			private set;
		}

		public static int ignoreCombo
		{
			get;
			private set;
		}

		public static int ignoreComboRival
		{
			get;
			private set;
		}

		public static int burn
		{
			get;
			private set;
		}

		public static int effectsDefault
		{
			get;
			private set;
		}

		public static int battleCombinationOn
		{
			get;
			private set;
		}

		public static int battleCombinationOff
		{
			get;
			private set;
		}

		/// <summary>
		/// Null, meaning no trigger was chosen, counts as neither hiding nor appearing.
		/// </summary>
		public static bool IsHidingTrigger (int? trigger)
		{
			if (trigger != null)
				return trigger.Value == flyOutBack || trigger.Value == flyOutFront;
			return false;
		}

		public static bool IsAppearingTrigger (int? trigger)
		{
			if (trigger != null)
				return trigger.Value == flyInBack || trigger.Value == flyInFront;
			return false;
		}

		/// <summary>
		/// Resetting clears triggers that were set but not yet consumed, so an earlier queued
		/// trigger can't fire after the new one. The battle-combination triggers are in neither
		/// reset list, so a pending one survives both resets.
		/// </summary>
		public static void ResetAllBaseLayerTriggers (Animator a)
		{
			a.ResetTrigger (flyInFront);
			a.ResetTrigger (flyInBack);
			a.ResetTrigger (flyOutFront);
			a.ResetTrigger (flyOutBack);
			a.ResetTrigger (turnToFront);
			a.ResetTrigger (turnToBack);
			a.ResetTrigger (won);
			a.ResetTrigger (showInstant);
			a.ResetTrigger (hideInstant);
			a.ResetTrigger (fadeIn);
		}

		/// <summary>
		/// ACEffectsView calls this before setting each effects-layer trigger, so within one frame
		/// only the last trigger set stays pending.
		/// </summary>
		public static void ResetEffectsLayerTriggers (Animator a)
		{
			a.ResetTrigger (attention);
			a.ResetTrigger (peepIn);
			a.ResetTrigger (peepInRival);
			a.ResetTrigger (lockTrigger);
			a.ResetTrigger (lockRival);
			a.ResetTrigger (lockPeepIn);
			a.ResetTrigger (lockPeepInRival);
			a.ResetTrigger (effectsDefault);

			a.ResetTrigger (ignoreCombo);
			a.ResetTrigger (burn);
			a.ResetTrigger (ignoreComboRival);
		}
	}
}
