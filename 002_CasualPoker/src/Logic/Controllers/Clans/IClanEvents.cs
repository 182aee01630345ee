/*
 * Clan events contract that exposes the event list directly as a List, with events for a full
 * refresh, removal by long id, addition and update.
 */
using CasualPoker.Model.Clans.Events;
using System;
using System.Collections.Generic;

namespace CasualPoker.Logic.Controllers.Clans
{
    public interface IClanEvents
    {
        List<ClanEvent> allEvents { get; }

        event Action AllEventsUpdated;
        event Action<long> EventRemoved;
        event Action<ClanEvent> EventAdded;
        event Action<ClanEvent> EventUpdated;
    }
}
