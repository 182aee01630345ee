/*
 * Designer-edited asset holding the timing and easing values for card motion; moveTime, moveEasing
 * and the delay fields feed CardAnimationHelper's tweens, and the whole asset is passed to
 * CardActiveAnimations.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	[CreateAssetMenu(fileName = "CardAnimationSettings", menuName = "Casual Poker/CardAnimationSettings")]
	public class CardAnimationSettings : ScriptableObject
	{
		public float moveTime;
		public Ease moveEasing;
		public float cardStepDelay;
		public float hideDelayRandomRange;
		public float boardAdditionalDelay;
		public float turnTime;
		
		public float userEffectTime;
		public float rivalEffectTime;
		public float burnEffectTime;
	}
}
