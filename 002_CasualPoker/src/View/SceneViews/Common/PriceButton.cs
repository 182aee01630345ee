/*
 * Exposes a serialized price display and button as read-only properties so other views can fill
 * and wire them.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
	public class PriceButton : MonoBehaviour
	{
		[SerializeField]
		protected ResourceComponent _price;
	
		[SerializeField]
		protected UIButton _button;
		
		public ResourceComponent price
		{
			get { return _price; }
		}
		
		public UIButton button
		{
			get { return _button; }
		}
	}
}
