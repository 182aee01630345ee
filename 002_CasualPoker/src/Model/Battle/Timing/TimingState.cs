/*
 * Groups the user's and the opponent's timer snapshots so both can be passed as one value.
 */
namespace CasualPoker.Model.Battle.Timing
{
    public class TimingState
    {
        public readonly TimingPlayerState userState;
        public readonly TimingPlayerState opponentState;

        public TimingState(TimingPlayerState userState, TimingPlayerState opponentState)
        {
            this.userState = userState;
            this.opponentState = opponentState;
        }
    }
}
