/*
 * Context shared by the items of one scroll: the event hub, the viewing user's id, and the clan
 * whose member list resolves roles. Each lookup goes through the clan profile source, so a changed
 * clan id takes effect on the next lookup.
 */
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Model.Clans;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class CSItemParams
    {
        public readonly CSItemEvents itemEvents;
        public readonly int userId;
        
        private int _clanId;
        private readonly IClanProfiles _clanProfiles;

        public CSItemParams(CSItemEvents ie, int uid, int clanId, IClanProfiles cp)
        {
            itemEvents = ie;
            userId = uid;
            _clanId = clanId;
            _clanProfiles = cp;
        }

        public void SetClanId(int value)
        {
            _clanId = value;
        }

        public ClanRole GetUserRole()
        {
            ClanPlayerData player = FindPlayer(userId);
            if (player != null)
            {
                return player.role;
            }

            // Returns an undefined role when the user or clan can't be found; the manager then
            // applies no permission filtering.
            return ClanRole.undefined;
        }

        public ClanPlayerData FindPlayer(int id)
        {
            if (_clanProfiles == null)
            {
                return null;
            }
            
            ClanInfo clanInfo = _clanProfiles.TryGetClan(_clanId);
            if (clanInfo == null)
            {
                return null;
            }

            return ClanUtils.FindPlayer(clanInfo, id);
        }
    }
}
