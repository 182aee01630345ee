/*
 * Label component that shows a number either at once or counting over time, creating its
 * CounterLabelTweener on first use. SetValue activates the object but StartCount does not; Reset
 * hides it and stops any count.
 */
using UnityEngine;

namespace CasualPoker.View.Common {
	[RequireComponent(typeof(UILabel))]
	public class CounterLabel : MonoBehaviour {
		[SerializeField] protected UILabel label;

		private CounterLabelTweener _tweener;

		public void SetValue(long value) {
			gameObject.SetActive(true);
			CheckTweener();
			_tweener.SetValue(value);
		}

		public void StartCount(long start, long end, float countTime) {
			CheckTweener();
			_tweener.StartCount(start, end, countTime);
		}

		public void Reset() {
			gameObject.SetActive(false);
			
			if (_tweener != null) {
				_tweener.Terminate();
			}
		}

		private void OnDestroy() {
			if (_tweener != null) {
				_tweener.Terminate();
			}
		}

		private void CheckTweener() {
			if (_tweener == null) {
				_tweener = new CounterLabelTweener(label);
			}
		}
	}
}
