/*
 * Listens for daily offer events and exposes the first event's ready time as the active timer, or
 * TimeMark.empty when no events are held.
 */
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Model.Events;
using Utils;


namespace CasualPoker.View.Bank {
  public class OfferDailyListener : BaseEventListener<OfferDailyEvent> {

    public OfferDailyListener()
        : base(null) {
    }

    public override EEventType eventType {
      get { return EEventType.OfferDaily; }
    }

    public TimeMark activeTimer {
      get {
        if (_allEvents == null || _allEvents.Count == 0) {
          return TimeMark.empty;
        }

        return _allEvents[0].timeToReady;
      }
    }

  }
}
