/*
 * Plain holder that pairs a button with its label.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public class BaseButton : MonoBehaviour
	{
		public UIButton button;

		public UILabel buttonLabel;
	}
}
