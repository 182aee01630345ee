using System;

namespace NorleTia.WinSystem
{
    /// <summary>
    /// How a window appears and disappears. Show and Close call onComplete when done.
    /// </summary>
    public interface IOpenCloseAnimation
    {
        bool isShowInProgress { get; }
        bool isCloseInProgress { get; }

        /// <summary>
        /// Jumps to the closed state, dropping pending callbacks.
        /// </summary>
        void ResetToCloseState();

        void Show(Action onComplete = null);
        void Close(Action onComplete = null);
    }
}
