/*
 * Clan activity event with its author, affected user, time, message and battle details.
 */
namespace CasualPoker.Model.Clans.Events
{
	public class ClanEvent
	{
		public class Player
		{
			public class Hero
			{
				public int id;
				public int level;
			}

			public class BattleResult
			{
				public bool winner;
				public int total_wins;
			}

			public int id;
			public string name;
			public int leagueId;
			public Hero hero;
			public BattleResult battleResult;
		}

		public long id;
		public ClanEventType type;
		public long time_add;
		public string message;
		public Player user;
		public Player author;
		public int battle_time;

		/// <summary>
		/// User and author can each be absent; these flags test for null.
		/// </summary>
		public bool isUserValid => user != null;
		public bool isAuthorValid => author != null;

		public override bool Equals(object obj)
		{
			ClanEvent evt = obj as ClanEvent;
			if (evt != null)
			{
				// Identity is id plus type only, so two events with the same id and type are equal
				// whatever their message or players; GetHashCode uses the same two fields.
				return (evt.id == this.id) && (evt.type == this.type);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return (id.GetHashCode()) ^ (type.GetHashCode());
		}
	}
}
