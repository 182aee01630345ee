/*
 * Window open and close animation that scales the transform between 0.6 and 1 with a DOTween tween
 * lasting 0.12 seconds. Opening uses OutQuad and closing uses InQuad. The tween's OnComplete
 * invokes the stored callback.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Windows
{
	public class DefaultAnimation : BaseOpenCloseAnimation
	{
		private const float START_SCALE = 0.6f;
		private const float ANIM_TIME = 0.12f;

		private readonly Transform _trans;

		public DefaultAnimation(Transform trans)
		{
			_trans = trans;
		}

		public override void ResetToCloseState()
		{
			base.ResetToCloseState();

			// DOKill(false) stops the running tween without completing it, so its OnComplete and
			// stored callback do not fire.
			_trans.DOKill(false);
			_trans.SetScaleXY(START_SCALE);
		}

		public override void Show(System.Action callback)
		{
			SetShowCallback(callback);

			// Starting from the closed scale every time makes each show grow from 0.6, even if a
			// close was still running.
			_trans.SetScaleXY(START_SCALE);

			RunTween(1.0f, Ease.OutQuad);
		}

		public override void Close(System.Action callback)
		{
			SetCloseCallback(callback);

			RunTween(START_SCALE, Ease.InQuad);
		}

		private void RunTween(float targetScale, Ease ease)
		{
			_trans.DOKill(false);
			var t = _trans.DOScale(targetScale, ANIM_TIME);
			t.SetEase(ease);
			t.OnComplete(OnAnimationComplete);
		}
	}
}
