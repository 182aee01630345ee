/*
 * Inspector tuning shared by every hint label: the durations of the three tween steps, the fly
 * distance, the starting alpha and scale, the ease, and the fraction of the flight after which
 * fly-resource hints start fading.
 */
using System;
using DG.Tweening;

namespace CasualPoker.View.Permanent.Hint
{
	[Serializable]
	public class HintParams
	{
		public float showingTime;

		public float hidingTime;
		
		public float animTime;

		public float flyDistance;
		
		public float startAlpha;
		
		public float startScale;
		
		public Ease ease;

		public float flyAnimStartChangeAlphaValue;
	}
}
