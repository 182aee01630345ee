/*
 * Placeholder quest slot that shows the time remaining until a new quest, refreshed once a second
 * by the shared Timer.
 */
using CasualPoker.Logic.Controllers.Localization;
using Utils;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class EmptyQuestSlot : MonoBehaviour
    {
        [SerializeField] protected UILabel _timeLabel;
        [SerializeField] protected UITable _table;

        private TimeMark _remainTime;

        public void SetData(TimeMark remainTime)
        {
            _remainTime = remainTime;

            // Removing before adding stops repeated SetData calls from stacking tick callbacks.
            // The direct call fills the label at once instead of after the first second.
            Singleton<Timer>.instance.Remove(OnTickTimer);
            Singleton<Timer>.instance.AddTickTimer(OnTickTimer, 1);

            OnTickTimer();
        }

        private void OnDestroy()
        {
            Singleton<Timer>.instance.Remove(OnTickTimer);
        }

        private void OnTickTimer()
        {
            var timeSec = _remainTime.GetTimeToFinishAsInt();
            var timeStr = LocalizationHelper.GetFormatTime(timeSec, false, 2);
            // Unchanged text returns early, so the table is repositioned only when the label
            // actually changes.
            if (_timeLabel.text == timeStr)
                return;
            _timeLabel.text = timeStr;

            _table.Reposition();
        }
    }
}
