/*
 * Speech-balloon hint that sets its label text and shows either the down or the up arrow. It can
 * mirror chosen transforms horizontally and plays show and hide through animator triggers.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public class BalloonHint : MonoBehaviour
	{
		private const string SHOW_TRIGGER = "BalloonShow";
		private const string HIDE_TRIGGER = "BalloonHide";

		[SerializeField]
		protected UILabel _label;

		[SerializeField]
		protected Animator _animator;

		// Arrow directions:
		[SerializeField]
		protected GameObject _downArrow;

		[SerializeField]
		protected GameObject _upArrow;

		// Transforms to flip horizontally.
		[SerializeField]
		protected Transform[] _flipTransforms;

		public UIWidget mainWidget
		{
			get { return _label; }
		}

		/// <summary>
		/// The width at which the label overflows; reading and writing go straight to the label.
		/// </summary>
		public int maxTextWidth
		{
			get { return _label.overflowWidth; }
			set { _label.overflowWidth = value; }
		}

		public void ShowHint(string text)
		{
			ShowHint(text, true, false);
		}

		public void ShowHint(string text, bool showDownArrow, bool flipX)
		{
			_label.text = text;
			_downArrow.SetActive(showDownArrow);
			_upArrow.SetActive(!showDownArrow);
			if(_flipTransforms != null)
			{
				foreach(var t in _flipTransforms)
				{
					TransformUtils.Flip(t, flipX, false);
				}
			}
			// The opposite trigger is reset first, so a hide still pending from a quick press and
			// release cannot play after this show.
			_animator.ResetTrigger(HIDE_TRIGGER);
			_animator.SetTrigger(SHOW_TRIGGER);
		}

		public void HideHint()
		{
			_animator.ResetTrigger(SHOW_TRIGGER);
			_animator.SetTrigger(HIDE_TRIGGER);
		}
	}
}
