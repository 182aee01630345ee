/*
 * Holds one local notification's kind, numeric id, title and message. The constructor casts the
 * raw title and message strings to StringTemplate, and no property can be set from outside
 * afterwards.
 */
namespace CasualPoker.Model.Notifications
{
    public class LocalNotificationInfo : ILocalNotificationInfo
    {
        public LocalNotificationInfo(string type, int id, string title, string message)
        {
            this.id = id;
            this.type = type;
            this.title = (StringTemplate)title;
            this.message = (StringTemplate)message;
        }

        public string type { get; private set; }
        public int id { get; private set; }
        public StringTemplate title { get; private set; }
        public StringTemplate message { get; private set; }
    }
}
