/*
 * Builds a RateUsEvent whose flag is set when no time remains.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class RateUsEventParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      // Example: a timeRemain of 0 or -5 sets the flag, and 30 does not.
      return new RateUsEvent(id, timeRemain <= 0);
    }
  }
}
