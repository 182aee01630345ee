/*
 * Clan tops contract per ClanTopsType: request, lookup, cache clearing and an event that carries
 * the type.
 */
using CasualPoker.Model.Clans;
using System;

namespace CasualPoker.Logic.Controllers.Clans
{
    public interface IClanTops
    {
        event Action<ClanTopsType> GetTopsEvent;

        void RequestTops(ClanTopsType ctt);
        ClanInfo[] TryGetTops(ClanTopsType ctt);
        void ClearCache();
    }
}
