using System;

namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// One scheduled local notification, as the device would show it.
    /// </summary>
    public class LocalNotif
    {
        public readonly int id;
        public readonly string title;
        public readonly string text;
        public readonly DateTime fireTime;

        /// <summary>
        /// The game session the notification was scheduled in (may be null).
        /// </summary>
        public readonly string sessionId;

        public LocalNotif(int id, string title, string text, DateTime fireTime, string sessionId)
        {
            this.id = id;
            this.title = title;
            this.text = text;
            this.fireTime = fireTime;
            this.sessionId = sessionId;
        }
    }
}
