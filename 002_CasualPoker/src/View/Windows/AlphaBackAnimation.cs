/*
 * Open and close animation that fades a backdrop widget with RectAlphaAnimation, over 0.2 seconds
 * by default. Both fade events call OnAnimationComplete, which invokes whichever callback the base
 * has stored.
 */
using UnityEngine;

namespace CasualPoker.View.Windows
{
	public class AlphaBackAnimation : BaseOpenCloseAnimation
	{
		private const float ANIM_TIME = 0.2f;

		private readonly RectAlphaAnimation _alphaAnimation;

		public AlphaBackAnimation(UIWidget backWidget, float animTime = ANIM_TIME)
		{
			_alphaAnimation = new RectAlphaAnimation(backWidget, animTime);
			_alphaAnimation.OnHideComplete += OnAnimationComplete;
			_alphaAnimation.OnShowComplete += OnAnimationComplete;
		}

		public override void ResetToCloseState()
		{
			base.ResetToCloseState();

			_alphaAnimation.ResetAll();
		}

		public override void Show(System.Action callback)
		{
			// The base stores the callback before the fade starts, so completion can find it.
			base.Show(callback);

			_alphaAnimation.Show();
		}

		public override void Close(System.Action callback)
		{
			base.Close(callback);

			_alphaAnimation.Hide();
		}
	}
}
