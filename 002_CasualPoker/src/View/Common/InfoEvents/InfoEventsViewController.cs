/*
 * View controller for InfoEvent types that shows at most one event window at a time.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Common.InfoEvents
{
    public abstract class InfoEventsViewController<TEvent> : BaseEventViewController<TEvent>
        where TEvent : InfoEvent
    {
        protected InfoEventsViewController(InfoEventsController<TEvent> controller, IGameDataController gameData)
            : base(controller, gameData)
        {
        }

        protected override void OnEventsChanged()
        {
            // New events are checked only while no window info is active. Otherwise this change is
            // ignored, and the events stay in the controller's list.
            if (_activeInfo == null)
            {
                CheckEvents();
            }
        }
    }
}
