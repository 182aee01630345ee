/*
 * Shows event windows one at a time. CheckEvents asks the controller for an event, builds window
 * info from it and asks the window manager to show it. When that window reports show complete, the
 * slot is cleared and the next event is checked. Dispose unhooks the active info and closes its
 * window, or drops the pending open request if nothing was closed.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Common.BaseEvents {
	public abstract class BaseEventViewController<TEvent> where TEvent : BaseEvent {
		protected readonly IGameDataController _gameData;
		protected readonly BaseEventController<TEvent> _controller;
		protected BaseEventWindowInfo<TEvent> _activeInfo;

		protected BaseEventViewController(BaseEventController<TEvent> controller, IGameDataController gameData) {
			_controller = controller;
			_gameData = gameData;

			_controller.OnEventsChanged += OnEventsChanged;
		}

		protected abstract BaseEventWindowInfo<TEvent> CreateInfoFromEvent(TEvent e);
		protected abstract void OnEventsChanged();

		public void Dispose() {
			if (_activeInfo != null) {
				_activeInfo.OnWindowShowComplete -= OnWindowShowComplete;
				var isWindowClosed = PokerWinUtils.CloseWindow(_activeInfo.pokerWindowType);
				if (!isWindowClosed) {
					WinManager.instance.RemoveWindowOpenRequests(_activeInfo);
				}

				_activeInfo = null;
			}

			_controller.OnEventsChanged -= OnEventsChanged;
		}

		public virtual void CheckEvents() {
			// Allows only one window per controller in flight; a second call while one is active
			// logs an error and does nothing.
			if (_activeInfo != null) {
				UnityEngine.Debug.LogError("[BaseEventViewController] already has active info");
				return;
			}
			TEvent e = _controller.TryGetEvent();

			if (e != null) {
				Activate(CreateInfoFromEvent(e));
			}
		}

		protected void Activate(BaseEventWindowInfo<TEvent> info) {
			_activeInfo = info;
			_activeInfo.OnWindowShowComplete += OnWindowShowComplete;
			WinManager.instance.ShowWindow(_activeInfo);
		}

		/// <summary>
		/// Chains straight to the next event, so queued events appear in turn until TryGetEvent
		/// returns null.
		/// </summary>
		private void OnWindowShowComplete() {
			_activeInfo.OnWindowShowComplete -= OnWindowShowComplete;
			_activeInfo = null;
			CheckEvents();
		}
	}
}
