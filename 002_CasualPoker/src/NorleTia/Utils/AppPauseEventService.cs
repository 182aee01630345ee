using System;

namespace NorleTia.Utils
{
    /// <summary>
    /// Tells plain (non-component) code when the application is paused (true) and resumed (false),
    /// passing on the engine's pause message from the EventDispatcher.
    /// </summary>
    public class AppPauseEventService : Singleton<AppPauseEventService>
    {
        private EventDispatcher _dispatcher;
        private event Action<bool> _paused;

        public event Action<bool> Paused
        {
            add
            {
                Subscribe();
                _paused += value;
            }
            remove { _paused -= value; }
        }

        /// <summary>
        /// Subscribes again if the dispatcher object was destroyed and made anew.
        /// </summary>
        private void Subscribe()
        {
            if (_dispatcher != null)
            {
                return;
            }
            _dispatcher = EventDispatcher.instance;
            if (_dispatcher != null)
            {
                _dispatcher.OnAppPaused += PausedHandler;
            }
        }

        private void PausedHandler(bool paused)
        {
            _paused.Fire(paused);
        }
    }
}
