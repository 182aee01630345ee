/*
 * Adds a prediction phase to reward windows. A window info can be activated before its server
 * event exists; later events updates either attach the next event to it or signal that the server
 * answered. The state is derived from the active info each time rather than stored.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus
{
    /// <summary>
    /// Every event, which contains reward and should be sent to the server for confirmation, described by inherited type of this class
    /// </summary>
	public abstract class BonusViewController <TEvent> : BaseEventViewController<TEvent> where TEvent : BonusEvent
	{
        protected BonusViewController ( BaseEventController<TEvent> controller, IGameDataController gameData) : base (controller, gameData) { }

        private enum EState { Idle, Prediction, Active }

        /// <summary>
        /// The state is Idle with no active info, Prediction while the active info has no event,
        /// and Active once it has one.
        /// </summary>
        private EState state
        {
            get
            {
                if (_activeInfo != null)
                {
                    if (_activeInfo.eventData != null)
                    {
                        return EState.Active;
                    }
                    return EState.Prediction;
                }
                return EState.Idle;
            }
        }

        public override void CheckEvents()
        {
            base.CheckEvents();
        }

        protected void RunPrediction(BonusWindowInfo<TEvent> info)
        {
            Activate(info);
        }

        protected override void OnEventsChanged()
		{
            if (state == EState.Idle)
            {
                CheckEvents();
            } else if (state == EState.Prediction)
            {
                // Takes the next queued event for the waiting info. With BonusController this also
                // sends the event's confirmation; CapsuleBonusController only peeks at the event.
                var e = _controller.TryGetEvent();
                if (e != null)
                {
                    _activeInfo.SetEvent(e);
                } else
                {
                    UnityEngine.Debug.LogWarning("[BonusViewController] no prediction event. Wait for other events update");
                }
            } else if (state == EState.Active)
            {
                // Once an event is attached, any further events update is treated as the server's
                // reply to it.
                _activeInfo.CallServerResponseReceived();
            }
		}
	}
}
