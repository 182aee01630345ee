/*
 * Counts pending clan notifications for a badge: clan events of type join_request or
 * battle_request, plus the current clan chest capsule event if there is one. Every add, remove,
 * full refresh or capsule change rebuilds the whole active set from scratch rather than patching
 * it. Dispose detaches all four handlers.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Model.Clans.Events;
using CasualPoker.View.Clans.ClanCapsule;
using CasualPoker.View.SceneViews.Base;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class ClanNotif : BaseNotifProvider, IDisposable
	{
		private readonly IClanEvents _clanEvents;

		private readonly ClanCapsuleEventController _clanEventController;

		public ClanNotif(IClanEvents ce, ClanCapsuleEventController cec)
		{
			_clanEvents = ce;
			_clanEvents.AllEventsUpdated += OnAllEventsUpdated;
			_clanEvents.EventAdded += OnEventAdded;
			_clanEvents.EventRemoved += OnEventRemoved;
			_clanEventController = cec;
			_clanEventController.OnEventsChanged += OnEventsChanged;
			// The initial count makes the badge correct before the first event fires.
			UpdateEventsCount();
		}

		public void Dispose()
		{
			_clanEvents.AllEventsUpdated -= OnAllEventsUpdated;
			_clanEvents.EventAdded -= OnEventAdded;
			_clanEvents.EventRemoved -= OnEventRemoved;
			_clanEventController.OnEventsChanged -= OnEventsChanged;
		}

		private void OnEventsChanged()
		{
			UpdateEventsCount();
		}

		private void OnEventRemoved(long id)
		{
			UpdateEventsCount();
		}

		private void OnEventAdded(ClanEvent clanEvent)
		{
			UpdateEventsCount();
		}

		private void OnAllEventsUpdated()
		{
			UpdateEventsCount();
		}

		private void UpdateEventsCount()
		{
			// Clearing first means removed events drop out with no separate removal path.
			ResetActive();
			List<ClanEvent> allEvents = _clanEvents.allEvents;
			foreach (ClanEvent allEvent in allEvents)
			{
				switch (allEvent.type)
				{
				case ClanEventType.join_request:
				case ClanEventType.battle_request:
					TryAddActive(allEvent.id.ToString());
					break;
				}
			}
			Model.Events.ChestClanEvent chestClanEvent = _clanEventController.TryGetEvent();
			if (chestClanEvent != null)
			{
				// The prefix keeps the keys apart: a clan event with id 7 adds "7", while a
				// capsule with eventId 7 adds "capsule_7".
				TryAddActive("capsule_" + chestClanEvent.eventId);
			}
			// Reported to the base class only after the full set has been rebuilt.
			CheckCountChanged();
		}
	}
}
