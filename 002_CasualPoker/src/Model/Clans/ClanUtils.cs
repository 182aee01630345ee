/*
 * Extension helpers on ClanInfo that check whether a user can join and find a member, its role or
 * its index by user id.
 */
namespace CasualPoker.Model.Clans
{
	public static class ClanUtils
	{
		public static bool IsCanJoinClan(this ClanInfo clan, User user, ClanSettings cs)
		{
			// Requires user.clanId to be 0 and membersTotal to be below membersLimit; cs is not
			// read.
			return user.clanId == 0 && clan.membersTotal < clan.membersLimit;
		}

		public static ClanPlayerData FindPlayer(this ClanInfo clan, int userId)
		{
			if (clan.users == null)
			{
				return null;
			}
			// Linear scan that returns the first member with that id, or null when users is null
			// or nothing matches.
			foreach (var cu in clan.users)
			{
				if (cu.id == userId)
				{
					return cu;
				}
			}
			return null;
		}

		public static ClanRole GetRole(this ClanInfo clan, int userId)
		{
			var p = FindPlayer(clan, userId);
			if (p != null)
			{
				return p.role;
			}
			// Fallback when no member has that id.
			return ClanRole.undefined;
		}

		public static int GetUserIndex(this ClanInfo clan, int userId)
		{
			for(var i=0; i < clan.users.Length; i++)
			{
				if (clan.users[i].id == userId)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
