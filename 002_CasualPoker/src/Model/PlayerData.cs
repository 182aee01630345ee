/*
 * Extends the base player record with a session token, a hero id, a playing flag and a tester
 * flag, all set at construction. Of these, only the hero id can change later, through SetHeroId.
 */
namespace CasualPoker.Model
{
	public class PlayerData : BasePlayerData
	{
		public string token { get; private set; }
		public int heroId { get; private set; }
		public bool isPlaying { get; private set; }
		public bool isTester { get; private set; } // флаг бета-тестера

		public PlayerData(int id, string name, string token, int heroId, bool isPlaying, bool isTester = false) : base(id, name)
		{
			this.token = token;
			this.heroId = heroId;
			this.isTester = isTester;
			this.isPlaying = isPlaying;
		}

		public void SetHeroId(int id)
		{
			heroId = id;
		}
	}
}
