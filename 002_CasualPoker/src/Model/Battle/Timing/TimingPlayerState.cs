/*
 * Snapshot of one player's turn timer: its state, a TimeMark built from the seconds left, and the
 * maximum seconds.
 */
using Utils;

namespace CasualPoker.Model.Battle.Timing
{
    public class TimingPlayerState
    {
        public readonly EState state;
        public readonly TimeMark timeMark;
        public readonly float maxSeconds;

        public TimingPlayerState(EState state, float secToFinish, float maxSec)
        {
            this.state = state;
            this.timeMark = new TimeMark(secToFinish);
            this.maxSeconds = maxSec;
        }
        
        /// <summary>
        /// True in the action and timebank states.
        /// </summary>
        public bool isActive => state != EState.disabled;

        public enum EState
        {
            disabled, action, timebank
        }
    }
}
