/*
 * Selector with left and right buttons over a count of values, keeping a current index that wraps
 * around when looped and clamps at the ends otherwise. Each real change of index updates button
 * visibility, calls UpdateView for subclasses and raises IndexChanged.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common {
	public class BaseLeftRightComponent : MonoBehaviour {
		[SerializeField] protected GameObject _leftButton;
		[SerializeField] protected GameObject _rightButton;

		private int _valuesCount;
		private int _curIndex;
		private bool _isLooped;

		public int curIndex {
			get { return _curIndex; }
		}

		public event Action IndexChanged;

		public void SetValues(int valuesCount, int index, bool isLooped) {
			_valuesCount = valuesCount;

			// reset current value to skip equal check
			_curIndex = -1;
			_isLooped = isLooped;
			SetCurIndex(index);
		}

		#region BUTTONS

		[UsedImplicitly]
		public void OnLeftButtonClick() {
			SetCurIndex(_curIndex - 1);
		}

		[UsedImplicitly]
		public void OnRightButtonClick() {
			SetCurIndex(_curIndex + 1);
		}

		#endregion

		/// <summary>
		/// With 5 values, 5 becomes 0 when looped and 4 otherwise, and -1 becomes 4 when looped and
		/// 0 otherwise; a value equal to the current index returns before any update or event.
		/// </summary>
		public void SetCurIndex(int value) {
			if (value >= _valuesCount) {
				if (_isLooped) {
					value = 0;
				} else {
					value = _valuesCount - 1;
				}
			} else if (value < 0) {
				if (_isLooped) {
					value = _valuesCount - 1;
				} else {
					value = 0;
				}
			}

			if (_curIndex == value) {
				return;
			}

			_curIndex = value;
			UpdateButtons();
			UpdateView();

			IndexChanged.Fire();
		}

		protected virtual void UpdateView() { }

		private void UpdateButtons() {
			if (_valuesCount == 0) {
				Debug.LogError("[BaseLeftRightComponent] zero values count!");
				_leftButton.SetActive(false);
				_rightButton.SetActive(false);
				return;
			}

			// When looped both buttons stay visible; otherwise left hides at index 0 and right at
			// the last index.
			_leftButton.SetActive(_curIndex > 0 || _isLooped);
			_rightButton.SetActive(_curIndex < _valuesCount - 1 || _isLooped);
		}
	}
}
