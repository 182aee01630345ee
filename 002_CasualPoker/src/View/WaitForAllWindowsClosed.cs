using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View
{
    /// <summary>
    /// Yield instruction that waits until no window is shown and none is waiting to be shown.
    /// </summary>
    public class WaitForAllWindowsClosed : CustomYieldInstruction
    {
        public override bool keepWaiting
        {
            get { return WinManager.instance.HasAnyWindowsOrOpenRequests(); }
        }
    }
}
