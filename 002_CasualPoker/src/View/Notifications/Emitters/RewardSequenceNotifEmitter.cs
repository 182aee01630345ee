/*
 * Schedules a notification a minute from now if any item in the reward sequence is ready to
 * collect; with no items, or none ready, nothing is scheduled.
 */
using System;
using NorleTia.BetterNotifications;
using CasualPoker.Model.RewardSequences;

namespace CasualPoker.View.Notifications.Emitters
{
    public class RewardSequenceNotifEmitter : SimpleNotifEmitter
    {
        private const int NOTIF_WAIT_MINUTES = 1;
        private readonly RewardSequence _sequence;

        public RewardSequenceNotifEmitter(RewardSequence rs)
            : base(5, Locale.GetText("ET_NOTIF_NAME"), Locale.GetText("ET_NOTIF_SEQUENCE_REWARD"))
        {
            _sequence = rs;
        }

        protected override bool TryGetActualNotifTime(out DateTime when)
        {
            when = DateTime.MinValue;

            if (_sequence.items == null || _sequence.items.Length == 0)
            {
                return false;
            }

            // The scan stops at the first ready item; how many items are ready does not change the
            // time.
            foreach (var item in _sequence.items)
            {
                if (item.state == RSItem.EState.ready)
                {
                    when = DateTime.Now.AddMinutes(NOTIF_WAIT_MINUTES);
                    return true;
                }
            }

            return false;
        }
    }
}
