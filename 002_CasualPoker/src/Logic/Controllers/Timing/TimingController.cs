/*
 * Maps server timing data to one ETimingState and keeps a timer for each state. UpdateState picks
 * the active player, checking the user first, and whether that player is on the action timer or
 * the time bank. It loads that state's timer and raises OnStateChanged only when the state
 * changes. secondsToFinish and progress read the timer of the current state.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Model.Battle.Timing;

namespace CasualPoker.Logic.Controllers.Timing
{
	public class TimingController : ITimingController
	{
		public event Action<ETimingState> OnStateChanged;

		private ETimingState _state;
		private Dictionary<ETimingState, TimerValue> _timers;

		public TimingController()
		{
			_timers = new Dictionary<ETimingState, TimerValue>();
			// One timer per enum value, so the lookup in curTimer always finds an entry.
			foreach (var value in EnumUtils.GetValues<ETimingState>())
			{
				_timers.Add(value, new TimerValue());
			}
		}

		public ETimingState state
		{
			get { return _state; }
		}

		public float secondsToFinish
		{
			get
			{
				return curTimer.secondsToFinish;
			}
		}
		
		public float progress
		{
			get
			{
				return curTimer.progress;
			}
		}

		public void ResetToIdleState()
		{
			UpdateState(null);
		}
		
		public void UpdateState(TimingState state)
		{
            var curState = ETimingState.Idle;
			TimingPlayerState curPlayerState = null;
			if (state != null)
			{
				// The user is checked first, so if both players are marked active, the user's
				// timer is used.
				if (state.userState != null && state.userState.isActive)
				{
					curPlayerState = state.userState;
					if (state.userState.state == TimingPlayerState.EState.action)
					{
						curState = ETimingState.TurnTimer;
					}
					else
					{
						curState = ETimingState.TimeBank;
					}
				}
				else if (state.opponentState != null && state.opponentState.isActive)
				{
					curPlayerState = state.opponentState;
					if (state.opponentState.state == TimingPlayerState.EState.action)
					{
						curState = ETimingState.OpponentTurnTimer;
					}
					else
					{
						curState = ETimingState.OpponentTimeBank;
					}
				}
			}
			// Idle has no player, so the Idle timer is never loaded and reads 0 for both values.
			if(curPlayerState != null)
			{
				var timer = _timers[curState];
				timer.SetMaxValue(curPlayerState.maxSeconds);
				timer.SetSecondsToFinish(curPlayerState.timeMark);
			}
			// The timer was loaded before this call even when the state is unchanged, so a new
			// turn in the same state updates its values without raising an event.
			SetState(curState);
		}

		private void SetState(ETimingState newState)
		{
			if (newState != _state)
			{
				_state = newState;
				OnStateChanged.Fire(_state);
			}
		}

		private TimerValue curTimer
		{
			get { return _timers[_state]; }
		}
	}
}
