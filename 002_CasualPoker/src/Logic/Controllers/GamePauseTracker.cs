/*
 * Sends a game-close request to the server and saves PlayerPrefs whenever the app is paused, while
 * a dispatcher is attached. SetDispatcher subscribes to the app-pause service's Paused event, and
 * ResetDispatcherField removes that subscription.
 */
using NorleTia.Utils;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Logic.Controllers.Dispatcher;
using UnityEngine;

namespace CasualPoker.Logic.Controllers {
    public class GamePauseTracker : IDispatcherHolder {
        private ICommandDispatcher _dispatcher;

        public GamePauseTracker() {
        }
        
        public bool requireAuthorization {
            get { return true; }
        }
        
        public void SetDispatcher(ICommandDispatcher dispatcher) {
            _dispatcher = dispatcher;
            Singleton<AppPauseEventService>.instance.Paused += OnPause;
        }

        public void ResetDispatcherField() {
            _dispatcher = null;
            Singleton<AppPauseEventService>.instance.Paused -= OnPause;
        }

        private void OnPause(bool paused) {
            // Resuming is ignored; only the pause transition sends the request and writes
            // PlayerPrefs to disk.
            if (paused) {
                Debug.Log($"{nameof(GamePauseTracker)}.{nameof(OnPause)}");
                _dispatcher.SendCommand(new GameCloseRequestDto());
                PlayerPrefs.Save();
            }
        }
    }
}
