/*
 * Queues capsule bonus events, but unlike BonusController it does not confirm an event when
 * handing it out. TryGetEvent only peeks at the head of the queue, and BonusReceiveCapsule is sent
 * when the window reports readiness through OnReadyToSendEvent.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Events;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus.Capsules
{
    public class CapsuleBonusController : BaseEventController<CapsuleBonusEvent>
    {
        private EEventType _eventType;

        public CapsuleBonusController (ICommandDispatcher dispatcher) : base (dispatcher)
        {
        }

        public override EEventType eventType { get { return EEventType.BonusCapsule; } }

        public override CapsuleBonusEvent TryGetEvent ()
        {
            // Repeated calls return the same head event until OnReadyToSendEvent removes it.
            if (_allEvents.Count > 0)
            {
               
                return _allEvents [0];
            }

            return null;
        }

        public void OnReadyToSendEvent (CapsuleBonusEvent cbe)
        {
            // Example: with [A, B] queued, a ready call for A removes A and sends A's id, so the
            // next TryGetEvent returns B; with an empty queue only an error is logged.
            if (_allEvents.Count > 0)
            {
                bool wasRemoved = _allEvents.Remove (cbe);
                _dispatcher.SendCommand (new EventRequestDto (EServerCommand.BonusReceiveCapsule, cbe.eventId));
            } else
            {
                NorleTia.Log.Error ("[CapsuleBonusController] no active event");
            }
        }
    }
}
