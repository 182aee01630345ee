using System;
using System.Collections.Generic;

namespace NorleTia.BetterNotifications
{
    /// <summary>
    /// The content of an emitter's notification: its id, title and message. The message is a
    /// StringTemplate whose placeholders are filled from the context (e.g. "league_title").
    /// </summary>
    public class NotifData
    {
        public readonly int id;
        public readonly string title;
        public readonly string message;

        private readonly Dictionary<string, object> _context = new Dictionary<string, object>();

        public NotifData(int id, string title, string message)
        {
            this.id = id;
            this.title = title;
            this.message = message;
        }

        public void UpdateContext(string key, object value)
        {
            _context[key] = value;
        }

        /// <summary>
        /// The message with the context filled in.
        /// </summary>
        public string text
        {
            get { return string.IsNullOrEmpty(message) ? message : new StringTemplate(message).ToString(_context); }
        }

        public LocalNotif CreateNotif(DateTime fireTime, string sessionId)
        {
            return new LocalNotif(id, title, text, fireTime, sessionId);
        }
    }
}
