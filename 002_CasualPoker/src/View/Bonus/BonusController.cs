using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Dto.Request.Events;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus
{
    /// <summary>
    /// Removes each event from the queue when taken and confirms it to the server at once.
    /// </summary>
    public abstract class BonusController <TEvent> : BaseEventController<TEvent> where TEvent : BonusEvent
    {
        private HashSet<int> _sentEvents;

        protected BonusController(ICommandDispatcher dispatcher) : base(dispatcher)
        {
            _sentEvents = new HashSet<int>();
        }

        public override TEvent TryGetEvent()
        {
            while (_allEvents.Count > 0)
            {
                TEvent result = _allEvents[0];
                _allEvents.RemoveAt(0);
                // An id already confirmed is skipped so the same reward is never shown or
                // confirmed twice, and the events after it are still handed out.
                if (_sentEvents.Contains(result.eventId))
                {
                    // іноді сервер надсилає старі події
                    continue;
                } else
                {
                    _sentEvents.Add(result.eventId);
                    // Confirmation is sent as soon as the event is handed to a view, not after its
                    // window closes.
                    _dispatcher.SendCommand(new EventRequestDto(dtoType, result.eventId));
                }
                return result;
            }
            return null;
        }

        protected abstract EServerCommand dtoType { get; }
    }
}
