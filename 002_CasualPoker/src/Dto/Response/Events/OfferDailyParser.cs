/*
 * Builds an OfferDailyEvent from the event id and timeRemain alone; params are not read.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class OfferDailyParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      return new OfferDailyEvent(id, timeRemain);
    }
  }
}
