using System;
using System.Collections.Generic;

namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// Keeps the registered emitters and schedules their notifications. There is no device, so the
    /// scheduled notifications are kept in a list (one per id; scheduling an id again replaces the
    /// earlier one). An emitter is asked when it is registered and again each time the app goes
    /// to the background; unregistering cancels its notification.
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
            if (emitter.TryGetNotif(out notif, out when))
            {
                _scheduled[emitter.notifId] = notif.CreateNotif(when, _params.sessionId);
            }
            else
            {
                _scheduled.Remove(emitter.notifId);
            }
        }
    }
}
