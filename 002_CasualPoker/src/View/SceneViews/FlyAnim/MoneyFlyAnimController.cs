/*
 * Adds a sound to each fly animation after it starts, chosen by the configured money type:
 * ResourceGems for dust, ResourceGold for soft, and no sound for other types.
 */
using CasualPoker.Audio;
using UnityEngine;
using CasualPoker.Model;

namespace CasualPoker.View.SceneViews.FlyAnim
{
	public class MoneyFlyAnimController : FlyAnimController
	{
		[SerializeField]
		protected MoneyData.EType _resourceType;

		public override void RunAnimation(Transform fromT, Transform toT, System.Action onComplete = null)
		{
			base.RunAnimation(fromT, toT, onComplete);

			switch (_resourceType)
			{
				case MoneyData.EType.dust:
					CPAudioController.PlayEvent(EEventTag.ResourceGems);
					break;
				case MoneyData.EType.soft:
					CPAudioController.PlayEvent(EEventTag.ResourceGold);
					break;
			}
		}
	}
}
