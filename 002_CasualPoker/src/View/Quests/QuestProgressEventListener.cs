/*
 * Reacts to quest progress events pushed by the event system. On registration and on each update,
 * it checks every event against the controller's quests. When a quest's local progress is below
 * the event's value, it shows a progress window from the old value, writes the new value into the
 * quest and asks the controller to refresh.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Model.Events;
using CasualPoker.Model.Quests;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class QuestProgressEventListener : IEventListener
    {
        private readonly IQuestController _questController;

        public QuestProgressEventListener(IQuestController qc)
        {
            _questController = qc;
        }
        
        public EEventType eventType
        {
            get { return EEventType.QuestProgress; }
        }

        public void OnUnregistered()
        {
        }

        public void OnRegistered(Dictionary<int, BaseEvent> events)
        {
            CheckProgressUpdate(events);
        }

        public void OnEventsUpdated(Dictionary<int, BaseEvent> events)
        {
            CheckProgressUpdate(events);
        }

        private void CheckProgressUpdate(Dictionary<int, BaseEvent> events)
        {
            foreach (var pair in events)
                CheckProgressUpdate(pair.Value as QuestProgressEvent);
        }

        private void CheckProgressUpdate(QuestProgressEvent qpe)
        {
            var quest = FindQuest(qpe.idQuest);
            if (quest == null)
            {
                Debug.LogErrorFormat("[QuestProgressEventListener] can't find quest: {0}", qpe.idQuest);
                return;
            }
            // Only an increase triggers anything, so an event delivered again with the same
            // progress opens no second window.
            if (quest.progress < qpe.progress)
            {
                // The info is built before the overwrite so the window can start from the old
                // value. For example, local progress 2 and an event value of 5 give oldProgress 2,
                // and the quest then holds 5.
                var info = new QuestProgressInfo(quest, quest.progress);
                quest.progress = qpe.progress;
                WinManager.instance.ShowWindow(info);
                _questController.RequestDataUpdate();
            }
        }

        /// <summary>
        /// Linear search over the controller's quests; it returns null when no id matches.
        /// </summary>
        private Quest FindQuest(int id)
        {
            foreach (var quest in _questController.quests)
            {
                if (quest.id == id)
                    return quest;
            }
            return null;
        }
    }
}
