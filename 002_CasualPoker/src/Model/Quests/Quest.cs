/*
 * Describes one quest with its progress counter and rewards. It counts as completed once progress
 * reaches required: with required 5, progress 5 or 7 completes it and 4 does not.
 */
using CasualPoker.Model.Res;

namespace CasualPoker.Model.Quests
{
    public class Quest
    {
        public int id;
        public string classType;
        public int required;
        public int progress;
        public string description;
        public Resource[] bonuses;

        public bool isCompleted => progress >= required;

        public override string ToString()
        {
            return string.Format("[Quest] {0}:{1}", id, isCompleted);
        }
    }
}
