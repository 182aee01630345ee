/*
 * Player identity with a fixed id and name; the clan and avatar URL stay assignable after
 * construction.
 */
using CasualPoker.Model.Clans;

namespace CasualPoker.Model
{
	public class BasePlayerData 
	{
		public readonly int id;
		public readonly string name;
		public ClanPlayerInfo clan;
		public string avatarUrl;

		public BasePlayerData(int id, string name)
		{
			this.id = id;
			this.name = name;
		}
	}
}
