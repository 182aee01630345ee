/*
 * Base for listeners that keep a typed copy of one event type's events. Registration and every
 * update replace the list with the dictionary's values, run the HandleNewEvents hook, and then
 * raise OnEventsChanged. Subclasses can drop an event locally with PredictionEventRemove before
 * the next update replaces the list.
 */
using CasualPoker.Model.Events;

using System.Collections.Generic;

namespace CasualPoker.Logic.Controllers.Events {
    public abstract class BaseEventListener<TEvent> : IEventListener where TEvent : BaseEvent {
        protected readonly List<TEvent> _allEvents;
        protected readonly ICommandDispatcher _dispatcher;

        public BaseEventListener(ICommandDispatcher dispatcher) {
            _allEvents = new List<TEvent>();
            _dispatcher = dispatcher;
        }

        public abstract EEventType eventType { get; }

        public virtual void OnRegistered(Dictionary<int, BaseEvent> events) {
            SetEvents(events);
        }
        public virtual void OnEventsUpdated(Dictionary<int, BaseEvent> events) {
            SetEvents(events);
        }
        public virtual void OnUnregistered() {}

        protected virtual void HandleNewEvents() { }

        protected void CallEventsChanged() {
            OnEventsChanged.Fire();
        }

        protected void PredictionEventRemove(TEvent e) {
            // The change event fires even when the event was not in the list.
            bool isRemove = _allEvents.Remove(e);
            CallEventsChanged();
        }

        private void SetEvents(Dictionary<int, BaseEvent> events) {
           _allEvents.Clear();

            foreach (KeyValuePair<int, BaseEvent> pair in events) {
                // The as cast stores null for any value that is not a TEvent, so the list keeps
                // one entry per dictionary value.
                _allEvents.Add(pair.Value as TEvent);
            }
            EventsChangedHandler();
        }
        private void EventsChangedHandler() {
            HandleNewEvents();          
            OnEventsChanged.Fire();
        }

        public event System.Action OnEventsChanged;
    }
}
