/*
 * Builds a friend entry by copying a league entry's id, name, place, value and avatar URL, then
 * attaching an online status.
 */
namespace CasualPoker.Model.Ratings
{
	public class FriendPlayerData : LeaguePlayerData
	{
		public readonly PlayerStatus playerStatus;

		public FriendPlayerData(LeaguePlayerData playerData, PlayerStatus ps) : base
		(
			playerData.id,
			playerData.name,
			playerData.place,
			playerData.value)
		{
			playerStatus = ps;
			avatarUrl = playerData.avatarUrl;
		}
	}
}
