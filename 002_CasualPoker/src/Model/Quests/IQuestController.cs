/*
 * Quest state: remaining times to change a quest and to get a new one, the active-quest limit, the
 * quest array and an update event. It also declares complete and replace calls by id and a refresh
 * request.
 */
using Utils;
using System;

namespace CasualPoker.Model.Quests
{
    public interface IQuestController
    {

        TimeMark timeRemainToChange { get; }
        TimeMark timeRemainToGetNew { get; }

        int maxActiveQuestsCount { get; }

        Quest[] quests { get; }
        event Action DataUpdated;


        void CompleteQuest(int id);
        void ReplaceQuest(int id);
        void RequestDataUpdate();
    }
}
