/*
 * A left/right selector over a fixed array of integers. The base class moves the current index,
 * and UpdateView shows the value at that index as text with an optional icon. SetValues must run
 * before curValue or UpdateIndexToNearestValue, since both read _values.
 */
using UnityEngine;

namespace CasualPoker.View.Common
{
    public class LeftRightComponent : BaseLeftRightComponent
    {
        private const string DEF_CUSTOM_ZERO_TEXT = "-";

        [SerializeField] protected UISprite _valueIcon;
        [SerializeField] protected UILabel _valueText;
        [SerializeField] protected UITable _valueTable;

        private bool _isShowIcon;
        /// <summary>
        /// The candidate values; the base class only knows how many there are.
        /// </summary>
        private int[] _values;

        #region Properties

        public int curValue
        {
            get { return _values[curIndex]; }
        }

        public string customZeroText { get; set; }

        #endregion

        #region Api

        public void SetValues(int[] values, int index, bool showIcon, bool isLooped, string overrideZeroText = DEF_CUSTOM_ZERO_TEXT)
        {
            _values = values;
            _isShowIcon = showIcon;
            customZeroText = overrideZeroText;
            // Passes only the count to the base, which owns the index and the looping.
            SetValues(values.Length, index, isLooped);
        }

        public void UpdateIndexToNearestValue(int value)
        {
            int minIndex = -1;
            int minDelta = int.MaxValue;

            // Picks the closest value, and the first index wins a tie because the comparison is
            // strict. With {10, 50, 100} and 60, the deltas are 50, 10 and 40, so index 1 is
            // chosen.
            for (int i = 0; i < _values.Length; i++)
            {
                int delta = Mathf.Abs(_values[i] - value);
                if (delta < minDelta)
                {
                    minDelta = delta;
                    minIndex = i;
                }
            }

            SetCurIndex(minIndex);
        }

        #endregion

        #region Private

        protected override void UpdateView()
        {
            var value = curValue;
            // Zero shows customZeroText, which is "-" by default. Setting it to null shows "0"
            // instead.
            if (value == 0 && customZeroText != null)
            {
                _valueText.text = customZeroText;
            }
            else
            {
                _valueText.text = value.ToString("N0");
            }

            // The icon appears only when SetValues enabled it and the value is not zero.
            _valueIcon.cachedGameObject.SetActive(_isShowIcon && value != 0);
            _valueTable.Reposition();
        }

        #endregion
    }
}
