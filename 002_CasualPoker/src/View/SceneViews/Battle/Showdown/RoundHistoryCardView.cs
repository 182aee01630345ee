/*
 * Shows one card in the round history and replays an unzoom animation on it. The selected setter
 * acts only when the value changes. It hides the zooming transform while the card is selected. On
 * deselect it shows the transform again, snaps the Zoomer to its zoomed state and plays it back
 * out.
 */
using CasualPoker.View.SceneViews.Battle.Abilities;
using CasualPoker.View.SceneViews.Battle.Common;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
	public class RoundHistoryCardView : MonoBehaviour, IHasCardTouchController
	{
		[SerializeField]
		protected ZoomSettings _zoomSettings;
		[SerializeField]
		protected Transform _zoomTransParent;
		[SerializeField]
		protected Transform _zoomingTrans;
		[SerializeField]
		protected BattleAbilityCardTouchController _touchController;

		private Zoomer _zoomer;
		private bool _selected;
		
		public BattleAbilityCardTouchController touchController
		{
			get { return _touchController; }
		}

		public bool selected
		{
			set
			{
				// Assigning the current value does nothing, so deselecting an already deselected
				// card replays no animation.
				if (_selected == value)
				{
					return;
				}

				_selected = value;

				// The Zoomer is built on the first real change, so the serialized references must
				// be assigned before then.
				if (_zoomer == null)
				{
					_zoomer = new Zoomer(_zoomSettings, _zoomingTrans, _zoomTransParent);
				}

				_zoomingTrans.gameObject.SetActive(!_selected);

				if (!_selected)
				{
					_zoomer.ResetToZoomState();
					_zoomer.StartAnimation(false);
				}
			}
		}

		public void ResetState()
		{
			_touchController.ResetState();
			selected = false;
		}

		public void RunZoomAnimation()
		{
			// Forcing the flag true makes the next assignment a real change, so the unzoom plays
			// even if the card was already unselected.
			_selected = true;
			selected = false;
		}
	}
}
