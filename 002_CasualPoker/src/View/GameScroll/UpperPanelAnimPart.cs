/*
 * Slides the panel vertically with DOTween. Show moves its local Y to 0 with an out-quad ease, and
 * Hide moves it to 300 with an in-quad ease, each over 0.3 seconds. A repeated call in the same
 * direction is ignored.
 */
using UnityEngine;
using DG.Tweening;

namespace CasualPoker.View.GameScroll
{
	/// <summary>
	/// Структура анимации связана с разделом <see cref="CasualPoker.View.SceneViews.MainMenu.TopPanel"/>
	/// </summary>
	public class UpperPanelAnimPart : MonoBehaviour
	{
		private const float ANIM_TIME = 0.3f;
		private const float HIDE_Y = 300f;
		private const float SHOW_Y = 0f;
		
		/// <summary>
		/// Starts false, so a Hide before any Show does nothing.
		/// </summary>
		private bool _isShowing;
		
		private Transform _cachedTransform;
		private Transform cachedTransform
		{
			get
			{
				if (_cachedTransform == null)
				{
					_cachedTransform = transform;
				}
				return _cachedTransform;
			}
		}

		public void Show()
		{
			if (_isShowing)
			{
				return;
			}

			RunAnimation(true);
		}

		public void Hide()
		{
			if (!_isShowing)
			{
				return;
			}
			
			RunAnimation(false);
		}
		
		private void RunAnimation(bool showing)
		{
			_isShowing = showing;
			
			// Stops the running tween without completing it, so a reversal starts from the current
			// Y instead of jumping to the old target first.
			cachedTransform.DOKill(false);

			var ease = showing ? Ease.OutQuad : Ease.InQuad;
			var newY = showing ? SHOW_Y : HIDE_Y;
			
			var tr = cachedTransform.DOLocalMoveY(newY, ANIM_TIME, false);
			tr.SetEase(ease);
		}
	}
}
