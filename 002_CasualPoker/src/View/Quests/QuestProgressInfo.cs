/*
 * Window request that carries a quest and its progress before an update, used to open the quest
 * progress window.
 */
using CasualPoker.Model.Quests;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;

namespace CasualPoker.View.Quests
{
    public class QuestProgressInfo : BaseWindowInfo
    {
        public readonly Quest questData;
        public readonly int oldProgress;

        public QuestProgressInfo(Quest qd, int oldProgress)
        {
            questData = qd;
            this.oldProgress = oldProgress;
        }
        
        public override WindowType windowType
        {
            get { return PokerWindowType.Get(EWindowType.QuestProgress); }
        }

        public override bool isUrgent
        {
            get { return false; }
        }

        protected override bool isSingle
        {
            get { return false; }
        }

        /// <summary>
        /// Equality is by quest id alone, so two requests for the same quest count as equal even
        /// when their oldProgress differs.
        /// </summary>
        protected override bool IsEqual(BaseWindowInfo info)
        {
            var qpi = info as QuestProgressInfo;
            return qpi.questData.id == questData.id;
        }
    }
}
