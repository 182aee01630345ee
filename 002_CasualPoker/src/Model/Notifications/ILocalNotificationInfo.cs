/*
 * Local notification data: a string type, an int id, and title and message templates.
 */
namespace CasualPoker.Model.Notifications
{
    public interface ILocalNotificationInfo
    {
        string type { get; }
        int id { get; }
        StringTemplate title { get; }
        StringTemplate message { get; }
    }
}
