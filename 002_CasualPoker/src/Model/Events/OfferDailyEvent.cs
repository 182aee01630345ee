/*
 * Event fixed to the OfferDaily type that wraps its timeToReady integer in a TimeMark on
 * construction.
 */
using Utils;

namespace CasualPoker.Model.Events
{
  public class OfferDailyEvent : BaseEvent
  {
    public readonly TimeMark timeToReady;

    public OfferDailyEvent(int eventId, int timeToReady) : base(eventId, EEventType.OfferDaily)
    {
      this.timeToReady = new TimeMark(timeToReady);
    }
  }
}
