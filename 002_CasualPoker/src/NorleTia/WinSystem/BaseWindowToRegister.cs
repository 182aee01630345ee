using UnityEngine;

namespace NorleTia.WinSystem
{
    /// <summary>
    /// What a WindowRegistrator hands to the WinManager: a window type and the window that shows it.
    /// </summary>
    public abstract class BaseWindowToRegister : MonoBehaviour
    {
        public abstract WindowType windowType { get; }

        public abstract BaseWindow GetWindowInstance();
    }
}
