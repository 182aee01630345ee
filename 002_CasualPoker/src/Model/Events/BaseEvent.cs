/*
 * Root event type with an id and event type. Equality and hashing use eventId alone, so two events
 * with the same id but different types compare equal.
 */
namespace CasualPoker.Model.Events
{
  public class BaseEvent
  {
    public readonly int eventId;
    public readonly EEventType type;

    public BaseEvent(int eventId, EEventType type)
    {
      this.eventId = eventId;
      this.type = type;
    }

    public override bool Equals(object obj)
    {
      BaseEvent otherEvent = obj as BaseEvent;
      if (otherEvent != null)
      {
        return eventId == otherEvent.eventId;
      }
      return false;
    }

    public override int GetHashCode()
    {
      return eventId;
    }
  }
}
