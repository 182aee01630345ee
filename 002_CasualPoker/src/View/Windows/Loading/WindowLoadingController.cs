using System;

namespace CasualPoker.View.Windows.Loading
{
    /// <summary>
    /// Tells whether a window is still loading its content; the loading view over the active
    /// window shows its indicator while it is, and follows each change of state.
    /// </summary>
    public interface WindowLoadingController
    {
        event Action OnStateChanged;

        bool isLoadingInProgress { get; }
    }
}
