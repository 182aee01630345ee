/*
 * Template for bonus-style events. The outer CreateEvent reads the "bonuses" array into resources
 * and an optional "hash". It then calls the virtual overload, which subclasses override when they
 * need more fields from params.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public abstract class BonusParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      Resource[] bonuses = (paramsJson["bonuses"] as ProxyArray).ParseResources();
      // hash is null when params has no "hash" key.
      string hash = paramsJson.Contains("hash") ? paramsJson["hash"].ToString() : null;

      return CreateEvent(paramsJson, id, bonuses, hash);
    }

    protected virtual BonusEvent CreateEvent(ProxyObject paramsJson, int id, Resource[] bonuses, string hash)
    {
      // The default event takes its type from the subclass's eventType property, not from the type
      // passed to the outer CreateEvent.
      return new BonusEvent(id, eventType, bonuses, hash);
    }

    protected abstract EEventType eventType { get; }
  }
}
