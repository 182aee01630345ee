/*
 * Event controller for InfoEvent types that hands out queued events one at a time, in the order
 * they sit in the inherited _allEvents list.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace CasualPoker.View.Common.InfoEvents
{
    public abstract class InfoEventsController<TEvent> : BaseEventController<TEvent>
        where TEvent : InfoEvent
    {
        protected InfoEventsController(ICommandDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        public override TEvent TryGetEvent()
        {
            // Takes and removes the head of the list, so each event is returned once. An empty
            // list yields default(TEvent).
            if (_allEvents.Count > 0)
            {
                var firstEvent = _allEvents[0];
                _allEvents.RemoveAt(0);

                return firstEvent;
            }

            return default(TEvent);
        }
    }
}
