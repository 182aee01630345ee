using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Yield instruction that ends after the given time, or earlier on a click anywhere in the UI;
    /// a click never ends it before the minimal time, but one made earlier counts once that time
    /// has passed.
    /// </summary>
    public class WaitForSecondsOrClick : CustomYieldInstruction
    {
        private readonly float _startTime;
        private readonly float _seconds;
        private readonly float _minSeconds;
        private bool _clicked;
        private bool _isDone;

        public WaitForSecondsOrClick(float seconds, float minSeconds)
        {
            _startTime = Time.time;
            _seconds = seconds;
            _minSeconds = minSeconds;
            UICamera.onClick += OnClick;
        }

        public override bool keepWaiting
        {
            get
            {
                if (_isDone)
                {
                    return false;
                }

                float elapsed = Time.time - _startTime;
                if (elapsed >= _seconds || (_clicked && elapsed >= _minSeconds))
                {
                    _isDone = true;
                    UICamera.onClick -= OnClick;
                    return false;
                }

                return true;
            }
        }

        private void OnClick(GameObject go)
        {
            _clicked = true;
        }
    }
}
