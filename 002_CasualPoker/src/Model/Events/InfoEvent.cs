/*
 * Plain subclass of BaseEvent adding nothing, used as a shared parent for informational events.
 */
namespace CasualPoker.Model.Events
{
  public class InfoEvent : BaseEvent
  {
    public InfoEvent(int eventId, EEventType type) : base(eventId, type)
    {
    }
  }
}
