using System;

namespace CircleScroll
{
    /// <summary>
    /// Moves the scroll index from one value to another over time.
    /// </summary>
    public interface ICircleScrollTweener
    {
        /// <summary>
        /// Replaces any running tween; setValue gets each intermediate value, onComplete runs at the end.
        /// </summary>
        void Tween(Action<float> setValue, Action onComplete, float from, float to);

        /// <summary>
        /// Stops the running tween without calling its onComplete.
        /// </summary>
        void ClearAll();
    }
}
