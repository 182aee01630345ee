/*
 * Builds a ChestClanEvent from the "capsuleId" param only; timeRemain and the type argument are
 * not used.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class ChestClanParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      int capsuleId = paramsJson["capsuleId"].AsInt();
      return new ChestClanEvent(id, capsuleId);
    }
  }
}
