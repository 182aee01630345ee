/*
 * Describes one hint to animate: its text, start position, color and optional icon, plus flags
 * that choose its identity and animation style.
 */
using UnityEngine;

namespace CasualPoker.View.Permanent.Hint
{
	public class HintAnimParams
	{
		private const float TEXT_HINT_SPEED_MULTIPLY = 3.5f;
		
		public string text;
		public Vector3 position;
		public bool equalByObj;
		public Color color;
		public bool noEffect;
		public float speedMultiply;

		public bool isFlyResource;

		public string iconName;
		public float iconScale;

		public HintAnimParams()
		{
		}

		/// <summary>
		/// Preset for flying resource hints: each label is its own identity, has no outline,
		/// travels 3.5 times the usual distance, and gets no separate hiding tween.
		/// </summary>
		public static HintAnimParams FlyResourceParams()
		{
			return new HintAnimParams
			{
				equalByObj = true,
				noEffect = true,
				speedMultiply = TEXT_HINT_SPEED_MULTIPLY,
				isFlyResource = true
			};
		}

		public bool hasIcon
		{
			get { return !string.IsNullOrEmpty(iconName); }
		}

		/// <summary>
		/// Zero means unset: a speedMultiply or iconScale of 0 becomes 1, so a plain new
		/// HintAnimParams flies the base distance at normal icon size.
		/// </summary>
		public void CheckValueInitialization()
		{
			if (Mathf.Approximately(speedMultiply, 0f)) speedMultiply = 1f;
			if (Mathf.Approximately(iconScale, 0f)) iconScale = 1f;
		}
		
		public HintId GenerateId(HintLabel hl)
		{
			// Keyed by object, the same text can show many times at once. Keyed by text, a
			// repeated text replaces the running hint.
			return equalByObj ? new HintId(hl) : new HintId(text);
		}
	}
}
