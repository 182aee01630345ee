/*
 * Shows a quest's description with a bar at its old progress. Once the show animation finishes,
 * the bar animates up to the current progress, and the window closes itself after _showTime
 * seconds.
 */
using CasualPoker.View.Common;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class QuestProgressWindow : UpperWindow
    {
        [SerializeField] protected CommonProgressBar _progressBar;
        [SerializeField] protected UILabel _questDescription;
        [SerializeField] protected float _progressAnimTime;
        [SerializeField] protected float _showTime;

        private QuestProgressInfo _info;

        protected override EWindowType pokerWindowType
        {
            get { return EWindowType.QuestProgress; }
        }

        protected override void onShow(BaseWindowInfo info)
        {
            _info = info as QuestProgressInfo;
            _questDescription.text = _info.questData.description;
            // The bar starts at the old value; the move to the new value waits for
            // OnShowAnimFinished.
            _progressBar.Set(_info.oldProgress, _info.questData.required);

            Timer.instance.AddDelayCall(OnShowTimeComplete, _showTime);
        }

        protected override void OnClearState()
        {
            base.OnClearState();

            // Cancelling the auto-close here keeps a pending callback from closing the window at a
            // later showing.
            Timer.instance.Remove(OnShowTimeComplete);
        }

        protected override void OnShowAnimFinished()
        {
            base.OnShowAnimFinished();

            _progressBar.SetWithAnimation(_info.oldProgress, _info.questData.progress,
                _info.questData.required, _progressAnimTime);
        }

        private void OnShowTimeComplete()
        {
            TryClose();
        }
    }
}
