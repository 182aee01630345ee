using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorleTia.WinSystem
{
    /// <summary>
    /// Opens and closes windows. Requests (BaseWindowInfo) wait in a queue ordered by priority,
    /// then arrival. An urgent request opens on top of the windows already showing; any other
    /// request waits until no window is showing. A request also waits while its window is showing
    /// or its type is blocked. The last opened window is the active one.
    /// </summary>
    public class WinManager : Singleton<WinManager>
    {
        private readonly Dictionary<WindowType, BaseWindowToRegister> _registered = new Dictionary<WindowType, BaseWindowToRegister>();
        private readonly List<BaseWindowInfo> _requests = new List<BaseWindowInfo>();
        private readonly List<BaseWindow> _showing = new List<BaseWindow>();
        private readonly Dictionary<WindowType, int> _blocked = new Dictionary<WindowType, int>();

        private bool _processing;
        private bool _processAgain;

        public event Action<WindowType> OnWindowOpened;
        public event Action<WindowType> OnWindowClosed;
        public event Action<WindowType, BaseWindowToRegister> OnWindowUnregistered;

        /// <summary>
        /// Fires after Restart; all blocks are gone by then.
        /// </summary>
        public event Action OnRestart;

        /// <summary>
        /// Showing windows from the bottom one to the active one.
        /// </summary>
        public IEnumerable<BaseWindow> allShowingWindows
        {
            get { return _showing.ToArray(); }
        }

        // ---------- registration ----------

        public bool IsWindowRegistered(WindowType type)
        {
            return _registered.ContainsKey(type);
        }

        public void RegisterWindow(BaseWindowToRegister window)
        {
            _registered[window.windowType] = window;
            var instance = window.GetWindowInstance();
            if (instance != null && !instance.isShowing)
            {
                instance.InitOnce();
                instance.gameObject.SetActive(false);
            }
            ProcessQueue();
        }

        public void UnregisterWindow(WindowType type)
        {
            BaseWindowToRegister window;
            if (!_registered.TryGetValue(type, out window))
            {
                return;
            }
            var instance = window != null ? window.GetWindowInstance() : null;
            if (instance != null && instance.isShowing)
            {
                instance.ResetInternal();
            }
            _registered.Remove(type);
            OnWindowUnregistered.Fire(type, window);
        }

        // ---------- requests ----------

        /// <summary>
        /// Queues the request and opens it as soon as the rules allow. A request equal to one
        /// already queued or showing is dropped.
        /// </summary>
        public void ShowWindow(BaseWindowInfo info)
        {
            foreach (var r in _requests)
            {
                if (r.Equals(info))
                {
                    return;
                }
            }
            foreach (var w in _showing)
            {
                if (w.shownInfo != null && w.shownInfo.Equals(info) && !w.isClosing)
                {
                    return;
                }
            }

            info.OnAddedToTheQueue();
            _requests.Add(info);
            _requests.Sort();
            ProcessQueue();
        }

        /// <summary>
        /// Drops queued requests equal to info; returns how many were dropped.
        /// </summary>
        public int RemoveWindowOpenRequests(BaseWindowInfo info)
        {
            return _requests.RemoveAll(r => r.Equals(info));
        }

        public bool HasAnyWindowsOrOpenRequests()
        {
            return _showing.Count > 0 || _requests.Count > 0;
        }

        /// <summary>
        /// True if some queued request could open right now.
        /// </summary>
        public bool HasAnyReadyToShowRequests()
        {
            foreach (var r in _requests)
            {
                if (IsBlocked(r.windowType) || (_showing.Count > 0 && !r.isUrgent))
                {
                    continue;
                }
                var window = GetWindow(r.windowType);
                if (window == null || !window.isShowing)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasAnyNotBlockedOpenRequests()
        {
            foreach (var r in _requests)
            {
                if (!IsBlocked(r.windowType))
                {
                    return true;
                }
            }
            return false;
        }

        // ---------- blocking ----------

        /// <summary>
        /// Requests of a blocked type wait. Blocks count: each block needs its own unblock.
        /// </summary>
        public void BlockWindowShowing(WindowType type)
        {
            int count;
            _blocked.TryGetValue(type, out count);
            _blocked[type] = count + 1;
        }

        public void UnblockWindowShowing(WindowType type)
        {
            int count;
            if (!_blocked.TryGetValue(type, out count))
            {
                return;
            }
            if (count <= 1)
            {
                _blocked.Remove(type);
            }
            else
            {
                _blocked[type] = count - 1;
            }
            ProcessQueue();
        }

        // ---------- showing windows ----------

        public BaseWindow GetActiveWindow()
        {
            return _showing.Count > 0 ? _showing[_showing.Count - 1] : null;
        }

        /// <summary>
        /// The registered window of that type, showing or not; null if none is registered.
        /// </summary>
        public BaseWindow GetWindow(WindowType type)
        {
            BaseWindowToRegister window;
            if (_registered.TryGetValue(type, out window) && window != null)
            {
                return window.GetWindowInstance();
            }
            return null;
        }

        public bool IsWindowOpened(WindowType type)
        {
            foreach (var w in _showing)
            {
                if (w.windowType.Equals(type))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts closing the showing window of that type; false if none is showing.
        /// </summary>
        public bool CloseWindow(WindowType type)
        {
            for (int i = _showing.Count - 1; i >= 0; i--)
            {
                if (_showing[i].windowType.Equals(type))
                {
                    _showing[i].Close();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The back key closes the active window if it allows that. With a window showing the key
        /// is always taken (true); with none it is left to others (false).
        /// </summary>
        public bool HandleBackButtonAction()
        {
            var active = GetActiveWindow();
            if (active == null)
            {
                return false;
            }
            if (active.canBeClosedWithBackButton)
            {
                active.TryClose();
            }
            return true;
        }

        /// <summary>
        /// Drops all requests and blocks and closes every window at once, without animation.
        /// </summary>
        public void Restart()
        {
            _requests.Clear();
            _blocked.Clear();
            for (int i = _showing.Count - 1; i >= 0; i--)
            {
                if (i < _showing.Count)
                {
                    _showing[i].ResetInternal();
                }
            }
            _showing.Clear();
            OnRestart.Fire();
        }

        // ---------- internals ----------

        internal void OnWindowClosedInternal(BaseWindow window)
        {
            if (!_showing.Remove(window))
            {
                return;
            }
            UpdateSortingOrders();
            OnWindowClosed.Fire(window.windowType);
            ProcessQueue();
        }

        private bool IsBlocked(WindowType type)
        {
            return _blocked.ContainsKey(type);
        }

        private void ProcessQueue()
        {
            // A window opened from here may ask for more windows; those are handled by the loop.
            if (_processing)
            {
                _processAgain = true;
                return;
            }
            _processing = true;
            try
            {
                do
                {
                    _processAgain = false;
                    var request = TakeNextRequest();
                    if (request != null)
                    {
                        Open(request.Value.Key, request.Value.Value);
                        _processAgain = true;
                    }
                } while (_processAgain);
            }
            finally
            {
                _processing = false;
            }
        }

        private KeyValuePair<BaseWindow, BaseWindowInfo>? TakeNextRequest()
        {
            for (int i = 0; i < _requests.Count; i++)
            {
                var request = _requests[i];
                if (IsBlocked(request.windowType))
                {
                    continue;
                }
                if (_showing.Count > 0 && !request.isUrgent)
                {
                    continue;
                }

                var window = GetOrLoadWindow(request.windowType);
                if (window == null)
                {
                    Log.Error("[WinManager] no window for type: {0}", request.windowType.nameId);
                    _requests.RemoveAt(i);
                    i--;
                    continue;
                }
                if (window.isShowing)
                {
                    continue;
                }

                _requests.RemoveAt(i);
                return new KeyValuePair<BaseWindow, BaseWindowInfo>(window, request);
            }
            return null;
        }

        /// <summary>
        /// A type nobody registered is looked for as a prefab in Resources under its name.
        /// </summary>
        private BaseWindow GetOrLoadWindow(WindowType type)
        {
            var window = GetWindow(type);
            if (window != null)
            {
                return window;
            }

            var prefab = Resources.Load(type.nameId) as GameObject;
            if (prefab == null)
            {
                return null;
            }
            var go = UnityEngine.Object.Instantiate(prefab);
            var toRegister = go.GetComponent<BaseWindowToRegister>();
            if (toRegister == null || !toRegister.windowType.Equals(type))
            {
                UnityEngine.Object.Destroy(go);
                return null;
            }
            RegisterWindow(toRegister);
            return toRegister.GetWindowInstance();
        }

        private void Open(BaseWindow window, BaseWindowInfo info)
        {
            _showing.Add(window);
            UpdateSortingOrders();
            window.ShowInternal(info);
            OnWindowOpened.Fire(window.windowType);
        }

        /// <summary>
        /// The active window gets 0, each window below it 2 more, leaving room for backgrounds
        /// placed next to a window.
        /// </summary>
        private void UpdateSortingOrders()
        {
            for (int i = 0; i < _showing.Count; i++)
            {
                _showing[i].UpdateSortingOrder((_showing.Count - 1 - i) * 2);
            }
        }
    }
}
