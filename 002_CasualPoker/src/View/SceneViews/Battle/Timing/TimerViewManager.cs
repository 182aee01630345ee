/*
 * Coordinates the user's and the opponent's TimerView from an ITimingController. It redraws both
 * on every controller state change and on a periodic tick, showing one timer and hiding the other.
 * A MultipleLock gates the whole display: while it is locked the callbacks are dropped and
 * everything is hidden, and on unlock it re-subscribes and redraws at once. Init must be called
 * first, since it wires the lock, the controller and both views.
 */
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers.Timing;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Timing
{
    public class TimerViewManager : MonoBehaviour
    {
        /// <summary>
        /// Period passed to Timer.instance; each tick redraws, and in time-bank mode counts the
        /// label down by one.
        /// </summary>
        private const float TICK_PERIOD = 1f;
        
        [SerializeField]
        protected TimerView _userTimer;
        [SerializeField]
        protected TimerView _opponentTimer;
        [SerializeField]
        protected GameObject _alarmView;
        
        [SerializeField]
        protected TimingColorSettings _settings;
        
        private ITimingController _controller;
        private MultipleLock      _showLock;

		
		public void Init(ITimingController controller, MultipleLock showLock, Transform timeBankOptionalParent = null)
		{
			_showLock = showLock;
			
			_showLock.OnLocked += LockHandler;
			_showLock.OnUnlocked += UnlockHandler;

			_controller = controller;
			
			_userTimer.Init(_settings, true, timeBankOptionalParent);
			_opponentTimer.Init(_settings, false, timeBankOptionalParent);

			// If the lock is already held, Show waits until UnlockHandler fires.
			if (!_showLock.isLocked)
			{
				Show();
			}
		}

		private void OnDestroy()
		{
			if (EventDispatcher.appQuitting)
			{
				return;
			}

			// _controller is only set by Init, so a component that was never initialised skips the
			// unsubscribing.
			if (_controller != null)
			{
				RemoveAllCallbacks();
				
				_controller = null;
				_showLock.OnLocked -= LockHandler;
				_showLock.OnUnlocked -= UnlockHandler;
			}
		}

		private void LockHandler()
		{
			Hide();
		}

		private void UnlockHandler()
		{
			Show();
		}

		private void Show()
		{
			AddAllCallbacks();
			UpdateView();
		}

		private void Hide()
		{
			RemoveAllCallbacks();
			_userTimer.Hide();
			_opponentTimer.Hide();
			_alarmView.SetActive(false);
		}
		
		private void AddAllCallbacks()
		{
			_controller.OnStateChanged += StateChangedHandler;
			Timer.instance.AddTickTimer(TickHandler, TICK_PERIOD);
		}

		private void RemoveAllCallbacks()
		{
			_controller.OnStateChanged -= StateChangedHandler;
			Timer.instance.Remove(TickHandler);
		}

		private void StateChangedHandler(ETimingState state)
		{
			UpdateView();
		}

        private void TickHandler()
		{
			UpdateView();
		}
        
		private void UpdateView()
		{
			// Idle hides both timers and the shared alarm view.
			if (_controller.state == ETimingState.Idle)
			{
				_userTimer.Hide();
				_opponentTimer.Hide();
				_alarmView.SetActive(false);
				return;
			}
			
			TimerView showingTimer = null;
			TimerView hidingTimer = null;
			var isTimeBank = false;
			var isAlarm = false;
			
			switch (_controller.state)
			{
				case ETimingState.TurnTimer:
				case ETimingState.TimeBank:

					showingTimer = _userTimer;
					hidingTimer = _opponentTimer;
					
					isTimeBank = _controller.state == ETimingState.TimeBank;
					// On the user's side, time bank always counts as alarm; otherwise the settings
					// decide from progress. Opponent states leave isAlarm false, so the shared
					// alarm view only lights for the user.
					isAlarm = isTimeBank || _settings.IsAlarm(_controller.progress);

					break;
				
				case ETimingState.OpponentTurnTimer:
				case ETimingState.OpponentTimeBank:
					
					showingTimer = _opponentTimer;
					hidingTimer = _userTimer;
					
					isTimeBank = _controller.state == ETimingState.OpponentTimeBank;
					
					break;
			}
			
			_alarmView.SetActive(isAlarm);

			if (isTimeBank)
			{
				// The first update in a time-bank state seeds the countdown from secondsToFinish;
				// later updates only decrement it, e.g. 9.6 seconds shows 10, then 9 on the next
				// tick.
				if (!showingTimer.isTimeBankMode)
				{
					showingTimer.ShowTimeBank(_controller.secondsToFinish);
				}
				else
				{
					showingTimer.TickTimeBank();
				}
			}
			else
			{
				showingTimer.ShowTurnTimer(_controller.progress);
			}
			
			// The other side is reset on every update, which also takes it out of time-bank mode.
			hidingTimer.Hide();
		}
    }
}
