/*
 * Bottom area of the capsule window that exposes its buy button and passes the window info on to
 * it.
 */
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd
{
	public class CapsuleWindowBottomPart : MonoBehaviour
	{
		[SerializeField]
		protected CapsuleWindowButton _button;

		#region API
		public CapsuleWindowButton button { get { return _button; } }

		public void SetData(CapsuleWindowInfo info)
		{
			_button.SetData(info);
		} 
		#endregion 
	}
}
