/*
 * Clan configuration: the price to create a clan, the member limit, the permissions of each role,
 * and the points required and capsule id for each chest level.
 */
using System.Collections.Generic;

namespace CasualPoker.Model.Clans
{
    public class ClanSettings
    {
		public readonly MoneyData createClanPrice;
		public readonly int clanMembersLimit;
		public readonly Dictionary<ClanRole, ClanPermission[]> permissions;
		public readonly ClanChestLevel[] clanChestLevels;

		public ClanSettings(
            MoneyData createClanPrice,
			int clanMembersLimit,
			Dictionary<ClanRole, ClanPermission[]> permissions,
			ClanChestLevel[] clanChestLevels)
		{
			this.createClanPrice = createClanPrice;
			this.clanMembersLimit = clanMembersLimit;
			this.permissions = permissions;
			this.clanChestLevels = clanChestLevels;
		}

		public bool HasPermission(ClanRole cr, ClanPermission perm)
		{
			// Returns false when the role has no entry in permissions. Otherwise it looks for perm
			// in that role's array with ArrayHelper.Exists.
			if (permissions.TryGetValue(cr, out var arr))
			{
				return ArrayHelper.Exists(arr, perm);
			}
			return false;
		}

		public class ClanChestLevel
		{
			public int pointsRequire;
			public int idCapsule;
		}
	}
}
