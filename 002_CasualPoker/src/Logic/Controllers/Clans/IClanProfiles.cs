/*
 * Clan profile contract keyed by int id: request, lookup, removal and a user-status refresh, with
 * two events that carry ClanInfo.
 */
using CasualPoker.Model.Clans;
using System;

namespace CasualPoker.Logic.Controllers.Clans
{
    public interface IClanProfiles
    {
        event Action<ClanInfo> GetClanProfile;
        event Action<ClanInfo> UsersUpdate;

        ClanInfo TryGetClan(int id);
        void RequestClanInfo(int id);
        void RemoveInfo(int id);
        void UpdateUsersStatus();
    }
}
