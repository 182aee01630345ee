/*
 * Drives a capsule info window's show animation through an Animator trigger and holds the
 * completion callback until the animation reports back. Show sets the X and Y scale to 1 before
 * firing the trigger. OnShowComplete, called from the window, invokes and clears the callback,
 * which also ends isShowInProgress.
 */
using System;
using UnityEngine;
using NorleTia.WinSystem;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Capsules.Wnd
{
    public class CapsuleInfoWindowAnimation : DefaultAnimation
    {
		private const string SHOW_TRIGGER = "CapsuleWindowShow";

		Animator _animator;
		Transform _transform;
		Action _showCallback;

		#region API and base class override
		public CapsuleInfoWindowAnimation(Animator animator, Transform transform) : base(transform)
		{
			_animator = animator;
			_transform = transform;
		}

		public override bool isShowInProgress { get { return _showCallback != null; } }

		public override void Show(Action onComplete)
		{
			_transform.SetScaleXY(1);
			_showCallback = onComplete;
			_animator.SetTrigger(SHOW_TRIGGER);			
		}
		#endregion 

		#region Animation complete callsbacls
		public void OnShowComplete()
		{
			_showCallback.Fire();
			_showCallback = null;
		}
		#endregion
	}
}
