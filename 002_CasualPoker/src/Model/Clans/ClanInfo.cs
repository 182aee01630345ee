/*
 * Mutable clan record holding the tag, options, country, cup and member counts, an optional member
 * list and chest info.
 */
namespace CasualPoker.Model.Clans
{
	public class ClanInfo
	{
		public int id;

		public string tag;

		public ClanOptions options;

		public string country;

		public int cupsTotal;
		public int membersLimit;
		public int membersTotal;

		/// <summary>
		/// List of players.
		/// Can be null, where the list was not requested on request.
		/// </summary>
		public ClanPlayerData[] users;

		public ClanChestInfo chestInfo;

        public int onlineUsers
        {
            get
            {
                // Counts members whose status is online, and gives 0 when users is null.
                int c = 0;
                if (users != null)
                    foreach (var user in users)
                        if (user.playerStatus.isOnline)
                            ++c;
                return c;
            }
        }

		public string GetTagViewStr()
		{
			return GetTagViewStr(tag);
		}

		/// <summary>
		/// Drops one leading '#', so #AB12 becomes AB12. It reads tag[0], so the tag must not be
		/// empty.
		/// </summary>
		public static string GetTagViewStr(string tag)
		{
			if (tag[0] == '#')
			{
				return tag.Substring(1);
			}
			return tag;
		}
	}
}
