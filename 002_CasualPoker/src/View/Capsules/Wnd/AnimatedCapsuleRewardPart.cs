/*
 * Relays two animation callbacks, show complete and hide, as C# events to any subscriber.
 */
using System;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd
{
	public class AnimatedCapsuleRewardPart : MonoBehaviour
	{
	    public event Action OnShow;
		public event Action OnHide;

		public void OnShowComplete()
		{
			OnShow.Fire();
		}

		public void OnHideHandler()
		{
			OnHide.Fire();
		}
    }
}
