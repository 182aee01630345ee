using UnityEngine;

namespace NorleTia.WinSystem
{
    /// <summary>
    /// Something drawn with the windows (blackout, blur, indicators): after Init it is told the
    /// active window, or null, whenever a window opens or closes.
    /// </summary>
    public abstract class BaseWindowBackground : MonoBehaviour
    {
        private bool _subscribed;

        public virtual void Init()
        {
            var wm = WinManager.instance;
            if (!_subscribed)
            {
                wm.OnWindowOpened += WindowsChangedHandler;
                wm.OnWindowClosed += WindowsChangedHandler;
                _subscribed = true;
            }
            UpdateVisibility(wm.GetActiveWindow());
        }

        protected abstract void UpdateVisibility(BaseWindow activeWindow);

        protected virtual void OnDestroy()
        {
            if (_subscribed)
            {
                var wm = WinManager.instance;
                wm.OnWindowOpened -= WindowsChangedHandler;
                wm.OnWindowClosed -= WindowsChangedHandler;
                _subscribed = false;
            }
        }

        private void WindowsChangedHandler(WindowType type)
        {
            UpdateVisibility(WinManager.instance.GetActiveWindow());
        }
    }
}
