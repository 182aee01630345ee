/*
 * Shows an integer that counts up or down over 0.7 seconds when it changes, with an optional
 * effect while it grows. _savedValue holds the latest value given and _viewValue the one on
 * screen. While the view is locked only the saved value moves, and unlocking animates to it. Init
 * must run before any other call because it creates the counter.
 */
using UnityEngine;
using CasualPoker.View.Common;

namespace CasualPoker.View.SceneViews.Battle
{
    public class PlayerValueView : MonoBehaviour
    {
        private const float COUNT_TIME = .7f;
        [SerializeField] protected GameObject _addingValueEffect;
        [SerializeField] protected UILabel _valueLabel;
        /// <summary>
        /// The latest value passed to SetValue; it stays null until the first call, and
        /// currentValue reads it as 0.
        /// </summary>
        private int? _savedValue;
        private int? _viewValue;
        private bool _isViewChangeLocked;
        private CounterLabelTweener _counter;
        
        public int currentValue
        {
            get { return _savedValue ?? 0; }
        }

        public void Init()
        {
            _counter = new CounterLabelTweener(_valueLabel);
        }

        public void LockViewChange()
        {
            _isViewChangeLocked = true;
            SetEffectView(false);
        }

        public void UnlockViewChange()
        {
            _isViewChangeLocked = false;
            if (_savedValue != null)
            {
                SetViewValue(_savedValue.Value);
            }
        }

        /// <summary>
        /// Stops any running count, snaps the label to the saved value and clears the lock.
        /// </summary>
        public void ResetView()
        {
            SetEffectView(false);
            _isViewChangeLocked = false;
            _counter.Terminate();
            if (_savedValue != null)
            {
                _viewValue = _savedValue;
                _counter.SetValue(_viewValue.Value);
            }
        }

        /// <summary>
        /// A repeated value returns early. The first call falls through and displays the value.
        /// </summary>
        public void SetValue(int value)
        {
            if (!_savedValue.HasValue)
            {
                _savedValue = value;
            }
            else if (_savedValue == value)
            {
                return;
            }

            _savedValue = value;
            SetViewValue(value);
        }

        private void SetViewValue(int value)
        {
            if (_isViewChangeLocked)
            {
                return;
            }

            // On the first display there is no old value, so the count starts and ends at the same
            // number and no effect shows.
            if (!_viewValue.HasValue)
            {
                _viewValue = value;
            }

            // Going from 500 to 700 shows the effect and counts from 500 to 700; a drop hides the
            // effect.
            SetEffectView(value > _viewValue && !_isViewChangeLocked);
            _counter.StartCount(_viewValue.Value, value, COUNT_TIME);
            _viewValue = value;
        }

        private void SetEffectView(bool isVisible)
        {
            if(_addingValueEffect != null)
            { 
                _addingValueEffect.SetActive(isVisible);
            }
        }
    }
}
