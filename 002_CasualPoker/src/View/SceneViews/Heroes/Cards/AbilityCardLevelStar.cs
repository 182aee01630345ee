/*
 * Shows one of two child objects, turning the enabled view on and the disabled view off, or the
 * reverse.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Cards
{
	public class AbilityCardLevelStar : MonoBehaviour
	{
		public GameObject enabledView;
		public GameObject disabledView;

		public void SetState(bool isEnabled)
		{
			enabledView.SetActive(isEnabled);
			disabledView.SetActive(!isEnabled);
		}
	}
}
