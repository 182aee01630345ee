/*
 * Treats the first queued rate-us event from the base controller as the current one. TryGetEvent
 * returns it or null. ShowWindowResult removes it and sends the player's answer as a
 * SetRateUsRequestDto through the dispatcher. With nothing queued, ShowWindowResult only logs an
 * error and sends nothing.
 */
using CasualPoker.Dto.Request.Main;
using CasualPoker.Logic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Events;
using NorleTia;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Windows.RateUs
{
	public class RateUsEventController : BaseEventController<RateUsEvent>
	{
		//------------------------------------------------------------------------
		public RateUsEventController(ICommandDispatcher dispatcher) : base(dispatcher) {}
		
		//------------------------------------------------------------------------
		public override EEventType eventType {
			get { return EEventType.RateUs; }
		}

		//------------------------------------------------------------------------
		public override RateUsEvent TryGetEvent()
		{
			// Only the oldest event is exposed; later ones wait until ShowWindowResult removes it.
			return _allEvents.Count > 0 ? _allEvents[0] : null;
		}

		public void ShowWindowResult(ERateUsResult rr)
		{
			if(_allEvents.Count > 0) {
				_allEvents.RemoveAt( 0 );
				_dispatcher.SendCommand( new SetRateUsRequestDto( rr ) );
			}
			else {
				Log.Error("[RateUsEventcontroller] no active event");
			}
		}
	}
}
