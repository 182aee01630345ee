/*
 * Clan member entry that adds a role, a status and a nullable chest points value to the base id
 * and name.
 */
namespace CasualPoker.Model.Clans
{
	public class ClanPlayerData : BasePlayerData
	{
		public readonly ClanRole role;
		public readonly PlayerStatus playerStatus;
		public readonly int? pointsChest;

		public ClanPlayerData(int id, string name, ClanRole role, PlayerStatus ps, int? pointsChest) : base(id, name)
		{
			this.role = role;
			this.pointsChest = pointsChest;
			playerStatus = ps;
		}
	}
}
