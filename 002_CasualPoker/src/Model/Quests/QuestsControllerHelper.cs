/*
 * Adds a FindQuest extension to any IQuestController. It scans the quests array in order and
 * returns the first quest whose id matches, or null when the array is null, empty or has no match.
 */
namespace CasualPoker.Model.Quests
{
    public static class QuestsControllerHelper
    {
        public static Quest FindQuest(this IQuestController qc, int id)
        {
            if(qc.quests == null || qc.quests.Length == 0)
            {
                return null;
            }
            foreach(var quest in qc.quests)
            {
                if(quest.id == id)
                {
                    return quest;
                }
            }
            return null;
        }
    }
}
