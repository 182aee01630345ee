using System;
using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Label that counts from a start value to an end value as an animation moves its progress
    /// field from 0 to 1; the text follows the progress each frame, formatted with group
    /// separators.
    /// </summary>
    public class AnimCounterLabel : MonoBehaviour
    {
        [SerializeField]
        protected UILabel _label;

        /// <summary>
        /// Driven by the animation clip, from 0 (start value) to 1 (end value).
        /// </summary>
        [SerializeField]
        protected float _progress;

        private long _start;
        private long _end;
        private float _shownProgress = -1f;

        public void SetStartEndValues(long start, long end)
        {
            _start = start;
            _end = end;
            UpdateText();
        }

        private void LateUpdate()
        {
            if (_progress != _shownProgress)
            {
                UpdateText();
            }
        }

        private void UpdateText()
        {
            _shownProgress = _progress;

            double p = Mathf.Clamp01(_progress);
            long value = _start + (long)Math.Round((_end - _start) * p);
            _label.text = value.ToString("N0");
        }
    }
}
