/*
 * Builds a CapsuleTimeEvent from the "capsuleId" param and the timeRemain that
 * EventsParser.ParseEvent has already read; the type argument is ignored.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class CapsuleTimeParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      int capsuleId = paramsJson["capsuleId"].AsInt();
      return new CapsuleTimeEvent(id, timeRemain, capsuleId);
    }
  }
}
