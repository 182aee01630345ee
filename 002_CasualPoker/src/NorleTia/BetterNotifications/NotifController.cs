using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// Keeps the registered emitters and schedules their notifications. There is no device, so the
    /// scheduled notifications are kept in a list and logged (one per id; scheduling an id again
    /// replaces the earlier one). An emitter is asked when it is registered and again each time the
    /// app goes to the background; unregistering cancels its notification.
    /// </summary>
    public class NotifController
    {
        private readonly NotifProjectParams _params;
        private readonly List<IBaseNotificationEmitter> _emitters = new List<IBaseNotificationEmitter>();
        private readonly Dictionary<int, LocalNotif> _scheduled = new Dictionary<int, LocalNotif>();

        public NotifController(NotifProjectParams projectParams)
        {
            _params = projectParams;
            EventDispatcher.instance.OnAppPaused += OnAppPaused;
        }

        /// <summary>
        /// The notifications scheduled now.
        /// </summary>
        public ICollection<LocalNotif> scheduled
        {
            get { return _scheduled.Values; }
        }

        public void RegisterEmitter(IBaseNotificationEmitter emitter)
        {
            _emitters.Add(emitter);
            Schedule(emitter);
        }

        public void UnregisterEmitter(IBaseNotificationEmitter emitter)
        {
            if (_emitters.Remove(emitter))
            {
                _scheduled.Remove(emitter.notifId);
            }
        }

        private void OnAppPaused(bool paused)
        {
            if (!paused)
            {
                return;
            }

            foreach (var emitter in _emitters)
            {
                Schedule(emitter);
            }
        }

        private void Schedule(IBaseNotificationEmitter emitter)
        {
            if (!emitter.canBeRescheduled && _scheduled.ContainsKey(emitter.notifId))
            {
                return;
            }

            NotifData notif;
            DateTime when;
            if (TryGetNotif(emitter, out notif, out when))
            {
                _scheduled[emitter.notifId] = notif.CreateNotif(when, _params.sessionId);
                Debug.Log("[NotifController] scheduled " + notif.id + " at " + when.ToString("u"));
            }
            else
            {
                _scheduled.Remove(emitter.notifId);
            }
        }

        /// <summary>
        /// An emitter that can't answer yet (it has no data) has no notification now; it is asked
        /// again on the next pause.
        /// </summary>
        private static bool TryGetNotif(IBaseNotificationEmitter emitter, out NotifData notif, out DateTime when)
        {
            try
            {
                return emitter.TryGetNotif(out notif, out when);
            }
            catch (Exception e)
            {
                Debug.LogWarning("[NotifController] no notification from " + emitter.notifId + ": " + e.Message);
                notif = null;
                when = default(DateTime);
                return false;
            }
        }
    }
}
