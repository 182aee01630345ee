/*
 * Adds a ranked player's place and score to the base record. Clone returns a new instance that
 * copies these fields plus the avatar URL and clan.
 */
namespace CasualPoker.Model.Ratings
{
	public class LeaguePlayerData : BasePlayerData
	{
		public int place;
		public long value;

		public LeaguePlayerData(int id, string name, int place, long value) : base(id, name)
		{
			this.place = place;
			this.value = value;
		}

		public LeaguePlayerData Clone() => new LeaguePlayerData(id, name, place, value)
		{
			avatarUrl = avatarUrl,
			clan = clan
		};
	}
}
