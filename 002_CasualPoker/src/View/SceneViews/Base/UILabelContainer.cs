/*
 * Exposes a label set in the inspector through a read-only property.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public class UILabelContainer : MonoBehaviour
	{
		[SerializeField]
		protected UILabel _lable;

		public UILabel lable
		{
			get { return _lable; }
		}
	}
}
