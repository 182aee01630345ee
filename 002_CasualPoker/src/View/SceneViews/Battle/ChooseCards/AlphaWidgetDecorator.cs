/*
 * Adds to the move-up choose-card decorator an alpha animation on _alphaWidget, created on first
 * use with ANIM_TIME, whose tweener is cleared when the object is destroyed.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
	public class AlphaWidgetDecorator : MoveUpChooseCardDecorator
	{
		private const float ANIM_TIME = 0.3f;
		
		protected RectAlphaAnimation alphaAnimation {
			get {
				if (_alphaAnimation == null) {
					_alphaAnimation = new RectAlphaAnimation(_alphaWidget, ANIM_TIME, false);
				}
				return _alphaAnimation;
			}
		}
		
		[SerializeField]
		protected UIWidget _alphaWidget;
		
		private RectAlphaAnimation _alphaAnimation;

		/// <summary>
		/// Nothing to clear if the animation was never created.
		/// </summary>
		protected void OnDestroy() {
			if (_alphaAnimation != null) {
				_alphaAnimation.ClearTweener();
			}
		}
	}
}
