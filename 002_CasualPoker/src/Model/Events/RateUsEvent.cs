/*
 * Event fixed to the RateUs type. Unlike most events, its isReady flag is a public mutable field.
 */
namespace CasualPoker.Model.Events
{
  public class RateUsEvent : BaseEvent
  {
    public bool isReady;

    public RateUsEvent(int eventId, bool isReady) : base(eventId, EEventType.RateUs)
    {
      this.isReady = isReady;
    }
  }
}
