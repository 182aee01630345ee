/*
 * Keeps the clan chest events for the clan capsule button. TryGetEvent returns the first stored
 * event, or null when there are none. OpenCapsule sends a CapsuleOpenReady command with that
 * event's id and then calls PredictionEventRemove for the same event.
 */
using CasualPoker.Dto.Request.Events;
using CasualPoker.Logic.Controllers;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;
using Utils;

namespace CasualPoker.View.Clans.ClanCapsule {
	public class ClanCapsuleEventController : BaseEventController<ChestClanEvent> {
		public ClanCapsuleEventController(ICommandDispatcher dispatcher) : base(dispatcher) {
		}

		public override EEventType eventType {
			get {
				return EEventType.ChestClan;
			}
		}

		public override ChestClanEvent TryGetEvent() {
			return (_allEvents.Count > 0) ? _allEvents[0] : null;
		}

		public void OpenCapsule(ChestClanEvent ce) {
			var evReq = new EventRequestDto(EServerCommand.CapsuleOpenReady, ce.eventId);
			_dispatcher.SendCommand(evReq);
			PredictionEventRemove(ce);
		}
	}
}
