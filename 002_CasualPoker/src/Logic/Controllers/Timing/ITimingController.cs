/*
 * Turn timing: ETimingState says whether the user's or the opponent's timer or time bank is
 * running, or that the controller is Idle. The controller reports seconds left and progress,
 * signals state changes and can be reset to Idle.
 */
using System;

namespace CasualPoker.Logic.Controllers.Timing
{

    public enum ETimingState
    {
        Idle = 0,
        TurnTimer = 1,
        TimeBank = 2,
        OpponentTurnTimer = 3,
        OpponentTimeBank = 4
    }

    public interface ITimingController
    {
        void ResetToIdleState();
        event Action<ETimingState> OnStateChanged;

        ETimingState state { get; }
        float secondsToFinish { get; }
        float progress { get; }
    }

}
