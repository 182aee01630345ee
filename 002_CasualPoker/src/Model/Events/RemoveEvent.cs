/*
 * Plain BaseEvent subclass that adds no data; only the id and type are kept.
 */
namespace CasualPoker.Model.Events
{
  public class RemoveEvent : BaseEvent
  {
    public RemoveEvent(int eventId, EEventType type) : base(eventId, type)
    {
    }
  }
}
