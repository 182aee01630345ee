/*
 * Counts capsule events whose timer has run out and reports each one as an active notification
 * entry through the base provider. It recomputes on every events-changed signal from the
 * controller and on a one-shot timer set for the soonest pending finish, so the count updates when
 * the next capsule's time is up.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using CasualPoker.Model.Events;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.Model.Capsules;

namespace CasualPoker.View.Capsules
{
    public class CapsuleTimeNotif : BaseNotifProvider
    {
        #region Private parts
        private readonly CapsuleTimeController _capsuleController;

        #region Code
        public CapsuleTimeNotif(CapsuleTimeController ctc)
        {
            _capsuleController = ctc;
            _capsuleController.OnEventsChanged += this.OnEventsChanged;
            UpdateActiveEvents();
        }

        public void Dispose()
        {
            _capsuleController.OnEventsChanged -= this.OnEventsChanged;
            Timer.instance.Remove(this.OnTimerTick);
        }

        private void OnEventsChanged()
        {
            UpdateActiveEvents();
        }

        private void OnTimerTick()
        {
            UpdateActiveEvents();
        }

        private void UpdateActiveEvents()
        {
			// Drops any pending timer first so repeated updates do not stack delayed calls.
			Timer.instance.Remove(this.OnTimerTick);
            ResetActive();
            var userEventsCount = 0;
            var timeToFinishMin = float.MaxValue;
			var allEvents = _capsuleController.allEvents; 
            for (var i = 0; i < allEvents.Count; i++)
            {
                var timeToFinish = allEvents[i].timeMark.GetTimeToFinish();
                if (timeToFinish > 0)
                {
                    timeToFinishMin = Mathf.Min(timeToFinishMin, timeToFinish);
                }
                else
                {
                    userEventsCount++;
                    TryAddActive(allEvents[i].eventId.ToString());
                }
            }

            // Reschedules only while some event still has time left; e.g. with three events where
            // only one has 40 s left, the next check runs in 40 s. When all have finished,
            // timeToFinishMin stays at float.MaxValue and nothing is scheduled.
            if (userEventsCount < allEvents.Count)
            {
                Timer.instance.AddDelayCall(OnTimerTick, timeToFinishMin);
            }

            CheckCountChanged();
        }
        #endregion 
        #endregion 
    }
}
