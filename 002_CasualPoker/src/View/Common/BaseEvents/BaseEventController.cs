/*
 * Base for event listeners that hand out one event at a time through TryGetEvent. Whenever new
 * events arrive, the collected list is sorted by ascending eventId.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Model.Events;

namespace CasualPoker.View.Common.BaseEvents {
	public abstract class BaseEventController<TEvent> : BaseEventListener<TEvent>
			where TEvent : BaseEvent {
		protected BaseEventController(ICommandDispatcher dispatcher) : base(dispatcher) { }

		public abstract TEvent TryGetEvent();

		protected override void HandleNewEvents() {
			_allEvents.Sort(SortEvents);
		}

		private static int SortEvents(TEvent one, TEvent two) {
			return one.eventId.CompareTo(two.eventId);
		}
	}
}
