/*
 * One step of a reward sequence: its id, experience value, resources and state. ReceiveReward
 * accepts only ready items and sets them to received.
 */
using CasualPoker.Model.Res;

namespace CasualPoker.Model.RewardSequences
{
    public class RSItem
    {
        public enum EState
        {
            not_ready,
            ready,
            received
        }

        public int id;
        public long exp;
        public Resource[] resources;
        public EState state;
    }
}
