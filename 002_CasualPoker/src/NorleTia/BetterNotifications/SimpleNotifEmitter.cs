using System;

namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// An emitter with fixed content; the subclass says when the notification should fire.
    /// </summary>
    public abstract class SimpleNotifEmitter : IBaseNotificationEmitter
    {
        protected readonly NotifData _notif;

        protected SimpleNotifEmitter(int id, string title, string message)
        {
            _notif = new NotifData(id, title, message);
        }

        public int notifId
        {
            get { return _notif.id; }
        }

        public bool canBeRescheduled
        {
            get { return IsCanBeRescheduled(); }
        }

        public bool TryGetNotif(out NotifData notif, out DateTime when)
        {
            notif = _notif;
            return TryGetActualNotifTime(out when);
        }

        /// <summary>
        /// True with the time to show the notification; false to show none.
        /// </summary>
        protected abstract bool TryGetActualNotifTime(out DateTime when);

        protected virtual bool IsCanBeRescheduled()
        {
            return true;
        }
    }
}
