/*
 * Button data whose click passes an integer amount to intCallback; the base callback is always
 * null, and the value is shown in the button's second label.
 */
#region Using Statements
using System;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    /// <summary>
    /// Класс данных для конфигурации кнопки действия с обратным вызовом с параметром
    /// </summary>
    public class ValueButtonData : ButtonData
    {
        public readonly int value;
        public readonly Action<int> intCallback;


        public ValueButtonData(string al, int v, Action<int> ic)
            : base(al, null)
        {
            value = v;
            intCallback = ic;
        }


        /// <summary>
        /// Equal only to another ValueButtonData with the same amount, int callback and label. NULL
        /// is never equal to it, so isNull is false for every instance.
        /// </summary>
        public override bool Equals(ButtonData other)
        {
            var valueOther = other as ValueButtonData;
            if (valueOther != null)
            {
                return value == valueOther.value && intCallback == valueOther.intCallback && base.Equals(other);
            }

            return false;
        }


        public override int GetHashCode()
        {
            // intCallback is left out of the hash; equal instances still hash alike, since they
            // share the label and the amount.
            return base.GetHashCode() ^ value.GetHashCode();
        }
    }
}
