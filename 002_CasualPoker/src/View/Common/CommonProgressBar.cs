/*
 * Progress bar wrapper that creates its view from a prefab as a child on first use, optionally
 * resizing its anchor widget. It sets the bar either directly or through a linear DOTween
 * animation that also rewrites the progress label at each step. Every public setter first kills
 * any running tween. When enabled, the full indicator shows while the bar value is at least 1.
 */
using System;
using CasualPoker.Logic.Controllers.Localization;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CasualPoker.View.Common {
	public class CommonProgressBar: MonoBehaviour {
		[SerializeField] protected CommonProgressBarView _viewPrefab;
		[SerializeField] protected bool _showFullIndicator;
		[SerializeField] protected int _viewWidth;
		[SerializeField] protected int _viewHeight;

		private CommonProgressBarView _view;
		private Tween _tweener;
		private Action _onComplete;

		/// <summary>
		/// Created on first access, so any setter or tween callback may be the one that spawns it;
		/// width and height are applied only when above zero.
		/// </summary>
		private CommonProgressBarView view {
			get {
				if (_view == null) {
					_view = GameObjectUtils.AddChildSimple(transform, _viewPrefab, true, true);
					if (_viewWidth > 0) {
						_view.anchorWidget.width = _viewWidth;
					}
					if (_viewHeight > 0) {
						_view.anchorWidget.height = _viewHeight;
					}
				}

				return _view;
			}
		}

		public bool isAnimating {
			get { return _tweener != null; }
		}

		public event Action TweenerComplete;

		public void SetMaxValueWithText(string text) {
			TerminateTween();
			SetProgressValue(1);
			ResetFullIndicator();
			view.progressLabel.text = text;
		}

		public void SetWithAnimation(int fromValue, int toValue, int totalValue, float animatedDuration) {
			TerminateTween();

			// A zero or negative duration skips the animation, the move fx and TweenerComplete,
			// and sets the final value at once.
			if (animatedDuration > 0) {
				view.moveFx.SetActive(true);
				ResetFullIndicator();

				// For fromValue 2, toValue 5 and totalValue 10 the tween runs from 0.2 to 0.5, and
				// the label shows RoundToInt(value * 10) of 10 at each step.
				var floatFromValue = (float) fromValue / totalValue;
				var floatToValue = (float) toValue / totalValue;
				_tweener = DOTween.To(() => floatFromValue, value => {
					SetProgressValue(value);
					view.progressLabel.text = LocalizationHelper.GetProgressString(Mathf.RoundToInt(value * totalValue), totalValue);
				}, floatToValue, animatedDuration).SetEase(Ease.Linear).OnComplete(() => {
					// Sets the exact integer values again on completion, so the bar and label end
					// on toValue rather than on a rounded tween value.
					SetInternal(toValue, totalValue);
					OnTweenerComplete();
				});
			} else {
				SetInternal(toValue, totalValue);
			}
		}

		public void Set(int collected, int toCollect) {
			TerminateTween();
			ResetFullIndicator();
			SetInternal(collected, toCollect);
		}

		private void OnDestroy() {
			TerminateTween();
		}

		private void SetInternal(int collected, int toCollect) {
			SetProgressValue((float) collected / toCollect);
			view.progressLabel.text = LocalizationHelper.GetProgressString(collected, toCollect);
		}

		private void SetProgressValue(float value) {
			view.progressBar.value = value;
			UpdateFullIndicator();
		}

		private void TerminateTween() {
			if (_tweener != null) {
				// Kill(false) stops without running OnComplete, so TweenerComplete is not raised
				// for a replaced or cancelled animation.
				_tweener.Kill(false);
				view.moveFx.SetActive(false);
				_tweener = null;
			}
		}

		private void OnTweenerComplete() {
			view.moveFx.SetActive(false);
			UpdateFullIndicator();
			_tweener = null;
			TweenerComplete.Fire();
		}

		private void ResetFullIndicator() {
			view.fullFx.SetActive(false);
		}

		private void UpdateFullIndicator() {
			if (_showFullIndicator) {
				view.fullFx.SetActive(view.progressBar.value >= 1);
			}
		}
	}
}
