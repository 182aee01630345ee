/*
 * Satisfies IOpenCloseAnimation with no animation at all. No progress is ever reported, and Show
 * and Close hand control straight back through their callbacks, so a window opens or closes within
 * the same call.
 */
using System;

namespace NorleTia.WinSystem
{
    /// <summary>
    /// No animation: showing and closing complete at once.
    /// </summary>
    public class WindowEmptyAnimation : IOpenCloseAnimation
    {
        public bool isShowInProgress
        {
            get { return false; }
        }

        public bool isCloseInProgress
        {
            get { return false; }
        }

        /// <summary>
        /// There is nothing to reset, since this class keeps no state.
        /// </summary>
        public void ResetToCloseState()
        {
        }

        public void Show(Action onComplete)
        {
            // The callback runs before Show returns, so callers see completion synchronously.
            onComplete.Fire();
        }

        public void Close(Action onComplete)
        {
            onComplete.Fire();
        }
    }
}
