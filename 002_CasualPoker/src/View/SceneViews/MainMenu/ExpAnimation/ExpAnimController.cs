/*
 * Plays the experience gain effect: a floating +amount hint with a cups icon at a start point, and
 * a fly animation from there to the target set in Init. The last initialized instance is held in a
 * static field, so other code can trigger it through TryRunAnimation without a reference. Those
 * calls do nothing while no instance is set.
 */
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.SceneViews.FlyAnim;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.ExpAnimation
{
	public class ExpAnimController : MonoBehaviour
	{
		private const string EXP_ICON_SPRITE_NAME = "cups";

		private static ExpAnimController s_activeInstance;

		[SerializeField]
		protected FlyAnimController _flyController;

		[SerializeField]
		protected UIWidget _sortWidget;

		private HintManager _hintManager;

		private Transform _endFlyTarget;

		public static void TryRunAnimation(Transform startPosition, long expDiff)
		{
			if (s_activeInstance != null)
			{
				s_activeInstance.RunAnimation(startPosition, expDiff);
			}
		}

		public static bool hasActiveAnimations
		{
			get
			{
				if (s_activeInstance != null)
				{
					return s_activeInstance._flyController.hasActiveAnimations;
				}
				return false;
			}
		}

		public void Init(HintManager hm, Transform endFlyTarget)
		{
			s_activeInstance = this;
			_flyController.Init(_sortWidget);
			_hintManager = hm;
			_endFlyTarget = endFlyTarget;
		}

		private void OnDestroy()
		{
			s_activeInstance = null;
		}

		private void RunAnimation(Transform startPosition, long expDiff)
		{
			// N0 groups digits and shows no decimals, so 12345 becomes "+12,345" under a culture
			// that uses commas.
			string text = $"+{expDiff:N0}";
			HintAnimParams hintAnimParams = HintAnimParams.FlyResourceParams();
			hintAnimParams.text = text;
			// The world position is converted into the hint manager's local space, where the hint
			// is placed.
			hintAnimParams.position = _hintManager.transform.InverseTransformPoint(startPosition.position);
			hintAnimParams.color = Color.white;
			hintAnimParams.iconName = EXP_ICON_SPRITE_NAME;
			_hintManager.ShowHint(hintAnimParams);
			_flyController.RunAnimation(startPosition, _endFlyTarget, null);
		}
	}
}
