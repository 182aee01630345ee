/*
 * Builds a QuestProgressEvent from the "idQuest" and "progress" params, converted implicitly to
 * int; timeRemain is not used.
 */
using CasualPoker.Model.Events;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class QuestProgressParser : EventsParser
  {
    protected override BaseEvent CreateEvent(int id, EEventType type, ProxyObject paramsJson, int timeRemain)
    {
      int questId = paramsJson["idQuest"];
      int progress = paramsJson["progress"];
      return new QuestProgressEvent(id, questId, progress);
    }
  }
}
