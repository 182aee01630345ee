/*
 * Drives the capsule's show, hide and tap animations and turns the animated part's callbacks into
 * its own events. Handlers on the animated part are attached while the object is enabled and
 * detached on disable. Taps are accepted only between show completion and a Hide call. A tap
 * raises OnTap and picks the Tap trigger once resources were received, or TapClose otherwise.
 */
using System;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd
{
	public class CapsuleRewardWindowView : MonoBehaviour
	{
		private const string TAP_CAPSULE_TRIGGER = "Tap";
		private const string TAP_CLOSE_TRIGGER = "TapClose";
		private const string SHOW_CAPSULE_TRIGGER = "Show";
		private const string HIDE_CAPSULE_TRIGGER = "Hide";

		[SerializeField]
		protected Animator animator;
		[SerializeField]
		protected AnimatedCapsuleRewardPart animatedPart;

		private bool _isVisible;
		private bool _hasResources;

		#region Life cycle
		private void OnEnable()
		{
			animatedPart.OnShow += this.OnShowComplete;
	        animatedPart.OnHide += this.OnHideHandler;
        }

		private void OnDisable()
		{
			animatedPart.OnShow -= this.OnShowComplete;
			animatedPart.OnHide -= this.OnHideHandler;
		}
		#endregion

		#region Click handler
		public void TapHandler()
		{
			if (_isVisible)
			{
				OnTap.Fire();
				Tap();
			}
		}
		#endregion 

		#region Bonuses callbacks
		/// <summary>
		/// This file only ever sets the flag to true, so once resources are received, later taps
		/// keep using the Tap trigger.
		/// </summary>
		public void OnReceiveResources()
		{
			_hasResources = true;
		}
		#endregion 

		public event Action OnTap;

		public event Action OnShow;

		public event Action OnHide;

		public void Show()
		{
			animator.SetTrigger(SHOW_CAPSULE_TRIGGER);
		}

		public void Hide()
		{
			_isVisible = false;
			animator.SetTrigger(HIDE_CAPSULE_TRIGGER);
		}

		private void OnShowComplete()
		{
			_isVisible = true;
			OnShow.Fire();
		}

		private void OnHideHandler()
		{
			OnHide.Fire();
		}

		private void Tap()
		{
			if (_isVisible)
			{
				if (_hasResources)
				{
					animator.SetTrigger(TAP_CAPSULE_TRIGGER);
				}
				else
				{
					animator.SetTrigger(TAP_CLOSE_TRIGGER);
				}
			}
		}
	}
}
