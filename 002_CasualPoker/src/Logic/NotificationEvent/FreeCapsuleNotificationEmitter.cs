namespace CasualPoker.Logic.NotificationEvent
{
	using System;
	using System.Collections.Generic;
	using NorleTia.BetterNotifications;
	using CasualPoker.Model.Events;

	public class FreeCapsuleNotificationEmitter : SimpleNotifEmitter
	{
		private List<CapsuleTimeEvent> _events;

		public FreeCapsuleNotificationEmitter() : base(
			1,
			Locale.GetText("ET_NOTIF_NAME"),
			Locale.GetText("ET_NOTIF_FREE_CAPSULE"))
		{
		}

		/// <summary>
		/// When returning false - notification deletes and remove from list of active notifications
		/// </summary>
		/// <param name="when"></param>
		/// <returns>true - when we should show notification to user, 
		/// false - we stop this emission permanently</returns>
		protected override bool TryGetActualNotifTime(out DateTime @when)
		{
			// When an event is ready, the reminder is set two minutes out; otherwise it waits for
			// the nearest timer to finish.
			if (HasReadyEvents())
				@when = DateTime.Now.AddMinutes(2);
			else
				@when = DateTime.Now.AddSeconds(GetClosestOpenTime());

			return true;
		}

		public void SetData(List<CapsuleTimeEvent> events)
		{
			this._events = events;
		}

		/// <summary>
		/// An event whose time mark is no longer active counts as ready.
		/// </summary>
		private bool HasReadyEvents()
		{
			foreach (var eventInfo in _events)
			{
				if (eventInfo.timeMark.isActive)
					continue;
				return true;
			}

			return false;
		}

		/// <summary>
		/// This runs only when no event is ready; an empty list throws on Value.
		/// </summary>
		private int GetClosestOpenTime()
		{
			int? closestOpenTime = null;
			foreach (var eventInfo in _events)
			{
				if (!closestOpenTime.HasValue)
					closestOpenTime = eventInfo.timeMark.GetTimeToFinishAsInt();
				else if (eventInfo.timeMark.GetTimeToFinishAsInt() < closestOpenTime.Value)
				{
					closestOpenTime = eventInfo.timeMark.GetTimeToFinishAsInt();
				}
			}

			// Example: timers with 300 and 120 seconds left give 120.
			return closestOpenTime.Value;
		}
	}
}
