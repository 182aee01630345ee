/*
 * Event listener contract filtered by eventType, receiving int-keyed events on registration and on
 * updates, plus a callback when unregistered.
 */
using CasualPoker.Model.Events;
using System.Collections.Generic;

namespace CasualPoker.Logic.Controllers.Events
{
    public interface IEventListener
    {
        EEventType eventType { get; }
        void OnUnregistered();
        void OnRegistered(Dictionary<int, BaseEvent> events);
        void OnEventsUpdated(Dictionary<int, BaseEvent> events);
    }
}
