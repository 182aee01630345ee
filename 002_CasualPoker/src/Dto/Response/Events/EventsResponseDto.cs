/*
 * Parses the UserEvents response: listType, plus an "events" object whose keys name event types
 * and whose values are arrays of events. Each key is mapped to an EEventType and parsed with the
 * parser from EventsParserFactory. Keys that do not map are logged and skipped, so the dictionary
 * holds only known types.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using static CasualPoker.Model.CommandType;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Dto.Response.Events
{
  public class EventsResponseDto : ResponseDto
  {
    public readonly EListType listType;
    public readonly Dictionary<EEventType, BaseEvent[]> events;

    public EventsResponseDto(Variant json)
      : base(EClientCommand.UserEvents)
    {
      listType = json["listType"].AsEnum<EListType>();
      events = ParseEvents(json["events"] as ProxyObject);
    }

    private static Dictionary<EEventType, BaseEvent[]> ParseEvents(ProxyObject eventsJson)
    {
      var result = new Dictionary<EEventType, BaseEvent[]>();
      foreach (var pair in eventsJson)
      {
        bool success = EnumUtils.TryGetValueByLowerCaseString(pair.Key, out EEventType eventType);
        if (success)
        {
          // If two keys resolve to the same EEventType, Dictionary.Add throws ArgumentException
          // and the constructor fails.
          result.Add(
                eventType,
                ParseEventType(eventType, pair.Value as ProxyArray)
              );
        }
        else
        {
          Debug.LogErrorFormat("[EventsResponseDto] unknown event type: {0}", pair.Key);
        }
      }
      return result;
    }

    private static BaseEvent[] ParseEventType(EEventType eventType, ProxyArray jsonArr)
    {
      EventsParser parser = EventsParserFactory.GetParser(eventType);
      BaseEvent[] events = new BaseEvent[jsonArr.Count];
      for (int i = 0; i < jsonArr.Count; i++)
      {
        // The type is passed explicitly because one parser instance, such as BaseEventParser,
        // handles several event types.
        events[i] = parser.ParseEvent(jsonArr[i] as ProxyObject, eventType);
      }
      return events;
    }
  }
}
