/*
 * Registers a fixed array of listeners with the event controller when built and unregisters the
 * same array on Dispose.
 */
namespace CasualPoker.Logic.Controllers.UserLogic
{
	using System;
	using CasualPoker.Logic.Controllers.Events;

	public class SilentEventListeners : IDisposable
	{
		private readonly IEventController _eventController;
		private readonly IEventListener[] _listeners;

		public SilentEventListeners(IEventController ec, IEventListener[] listeners)
		{
			_eventController = ec;
			_listeners = listeners;

			foreach (var li in _listeners)
			{
				_eventController.RegisterBasicListener(li);
			}
		}

		public void Dispose()
		{
			foreach (var li in _listeners)
			{
				_eventController.UnregisterListener(li);
			}
		}
	}
}
