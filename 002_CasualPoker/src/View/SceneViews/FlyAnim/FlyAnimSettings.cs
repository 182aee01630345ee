/*
 * An editable asset holding the timing and easing for the fly path and for the scale pulse at each
 * endpoint.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	[CreateAssetMenu(fileName = "FlyAnimSettings", menuName = "Casual Poker/FlyAnimSettings")]
	public class FlyAnimSettings : ScriptableObject
	{
		public float flyDelay;
		public float flyAnimTime;
		public Ease flyEase;
		public float flyTurnOffDelay;

		public Ease scaleEase;
		public float scaleHalfTime;
		public float scaleMinValue;
	}
}
