/*
 * Wraps another error handler and turns some socket errors into a quiet restart. It records the
 * real time when the app resumes from pause. A Socket error within MAX_SILENCE_ERROR_DELTA seconds
 * of that moment raises OnNeedToRestart instead of being shown, and all other errors pass to the
 * wrapped handler.
 */
using System;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Errors {
    public class SocketErrorHandler : IErrorHandler, IDisposable {
        private const float MAX_SILENCE_ERROR_DELTA = 0.97f;

        private readonly IErrorHandler _wrappedHandler;
        private float _outOfPauseTime;

        public SocketErrorHandler(IErrorHandler eh) {
            _wrappedHandler = eh;

            EventDispatcher ed = SingletonBehaviour<EventDispatcher>.instance;
            if (ed != null) { ed.OnAppPaused += OnPause; }
        }

        public event Action OnNeedToRestart;

        public void Dispose() {
            EventDispatcher ed = SingletonBehaviour<EventDispatcher>.instance;
            if (EventDispatcher.appQuitting || ed == null) { return; }

            ed.OnAppPaused -= OnPause;
        }

        public ICustomHandlersList customHandlers { get { return _wrappedHandler.customHandlers; } }

        public void HandleError(E_ErrorCode info) {
            if (info == E_ErrorCode.Socket && IsNeedToDoSilenceRestart()) {
                OnNeedToRestart.Fire();
                return;
            }

            _wrappedHandler.HandleError(info);
        }

        private void OnPause(bool paused) {
            if (!paused) {
                _outOfPauseTime = Time.realtimeSinceStartup;
            }
        }

        private bool IsNeedToDoSilenceRestart() {
            // Example: resumed at 10.0 s and error at 10.5 s gives 0.5, which is within 0.97, so
            // the restart fires. Before any resume the mark is 0, so the delta is measured from
            // startup.
            float delta = Time.realtimeSinceStartup - _outOfPauseTime;
            Debug.Log("[SocketErrorHandler] delta: " + delta);
            return delta <= MAX_SILENCE_ERROR_DELTA;
        }
    }
}
