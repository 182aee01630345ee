/*
 * While a label with links is pressed, shows a balloon hint with localized text for the link under
 * the press, and hides the hint on release. The hint is created once under its parent in Awake,
 * and the optional width override is applied there.
 */
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public class UrlHintShowing : MonoBehaviour
	{
		[SerializeField]
		protected Transform _hintParent;

		[SerializeField]
		protected BalloonHint _hintPrefab;

		[SerializeField]
		protected UILabel _targetLabel;

		[SerializeField, Tooltip("Offset by Y-coord above tap position")]
		protected float _offset;

		[SerializeField, Tooltip("Minimal distance to screen border")]
		protected float _screenMargin;

		[SerializeField, Tooltip("Specify positive value to override ballon max text width")]
		protected int _maxTextWidth;

		private BalloonHint _hint;

		private void Awake()
		{
			_hint = GameObjectUtils.AddChildSimple<BalloonHint>(_hintParent, _hintPrefab, true, false);
			if(_maxTextWidth > 0)
			{
				_hint.maxTextWidth = _maxTextWidth;
			}
		}

		public void OnPress(bool isDown)
		{
			if(isDown)
			{
				ShowHint();
			}
			else
			{
				HideHint();
			}
		}

		private void ShowHint()
		{
			// Only a press that lands on a link shows a hint, and the link id is the key passed to
			// Locale.GetText.
			var urlID = _targetLabel.GetUrlAtPosition(UICamera.lastWorldPosition);
			if(!string.IsNullOrEmpty(urlID))
			{
				// The last world touch point is converted into the hint parent's local space and
				// raised by _offset. After that the hint is moved back inside the screen margin.
				var posInHintParent = _hintParent.worldToLocalMatrix.MultiplyPoint3x4(UICamera.lastWorldPosition);
				posInHintParent.y += _offset;
				_hint.transform.localPosition = posInHintParent;
				_hint.ShowHint(Locale.GetText(urlID));
				NGUIUtils.FitOnScreen(_hint.transform, _screenMargin);
			}
		}

		private void HideHint()
		{
			_hint.HideHint();
		}
	}
}
