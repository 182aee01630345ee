/*
 * Orders clan members for the profile list. In info mode they go by id, descending. In capsule
 * mode they go by chest points, descending; a player without points weighs -1, and ties fall back
 * to id, descending.
 */
using CasualPoker.Model.Clans;

namespace CasualPoker.View.Clans.Profile
{
	public class ClanProfileWindowPlayersSort
	{
		private static bool _isInfo;
			
		public static void SetIsInfo(bool value)
		{
			_isInfo = value;
		}
		
		public static int Sort(ClanPlayerData d1, ClanPlayerData d2)
		{
			var result = 0;
            if (!_isInfo)
            {    
                result = GetInfoWeight(d2).CompareTo(GetInfoWeight(d1));
            }

            if (result == 0)
            {
               result = d2.id.CompareTo(d1.id);
            }

			return result;
		}
		
		private static int GetInfoWeight(ClanPlayerData d)
		{
			if (d.pointsChest.HasValue)
			{
				return d.pointsChest.Value;
			}
			
			return -1;
		}
	}
}
