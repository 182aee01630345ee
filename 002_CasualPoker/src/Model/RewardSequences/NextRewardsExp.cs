/*
 * Three public, mutable 64-bit experience values, which RewardSequence exposes through
 * nextRewardsExp.
 */
namespace CasualPoker.Model.RewardSequences
{
    public class NextRewardsExp
    {
        public long epic;
        public long capsule1;
        public long capsule2;
    }
}
