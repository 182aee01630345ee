/*
 * Fallback event parser that EventsParserFactory returns for types with no dedicated parser. It
 * picks the event class from the params and the type, in a fixed order.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class BaseEventParser : EventsParser
  {
    public BaseEventParser()
    {
    }

    static bool IsInfoEvent(EEventType type)
    {
      switch (type)
      {
        case EEventType.OldUser:
          return true;
        default:
          return false;
      }
    }

    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      // This check runs first, so any event whose params carry "hash" becomes a
      // PaymentSuccessEvent, even an OldUser event; paramsJson must be non-null because Contains
      // is called on it directly.
      if (paramsJson.Contains("hash"))
      {
        return new PaymentSuccessEvent(id, type, paramsJson["hash"]);
      }

      if (IsInfoEvent(type))
      {
        return new InfoEvent(id, type);
      }

      return new BaseEvent(id, type);
    }
  }
}
