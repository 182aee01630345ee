/*
 * Counts a long value on a UILabel with a linear DOTween from start to end, writing it in N0
 * format with group separators, and raises OnComplete when the count ends. Setting a value or
 * starting a count first kills the running tween.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Common {
	public class CounterLabelTweener {
		private readonly UILabel _label;
		private Tween _tweener;

		public CounterLabelTweener(UILabel label) {
			_label = label;
		}

		public event Action<CounterLabelTweener> OnComplete;

		public void Terminate() {
			if (_tweener != null) {
				_tweener.Kill(false);
				_tweener = null;
			}
		}

		public void SetValue(long value) {
			Terminate();
			SetLabelText(value);
		}
		
		public void StartCount(long start, long end, float countTime) {
			Terminate();
			_tweener = DOTween.To(() => start, SetLabelText, end, countTime).SetEase(Ease.Linear).OnComplete(OnTweenComplete);
		}

		private void SetLabelText(long value) {
			// If the label has been destroyed, the tween is killed instead of writing to it.
			if (_label == null) {
				Terminate();
				return;	
			}

			_label.text = value.ToString("N0");				
		}

		private void OnTweenComplete() {
			OnComplete.Fire(this);
		}
	}
}
