using System;

namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// Source of one local notification: its id, its content and when it should fire now.
    /// </summary>
    public interface IBaseNotificationEmitter
    {
        int notifId { get; }

        /// <summary>
        /// False keeps a notification once scheduled at its time.
        /// </summary>
        bool canBeRescheduled { get; }

        /// <summary>
        /// False when no notification should be shown; one already scheduled is then cancelled.
        /// </summary>
        bool TryGetNotif(out NotifData notif, out DateTime when);
    }
}
