/*
 * Local notification ids 1 to 6; each constant needs a distinct value so that two kinds do not
 * share an id.
 */
namespace CasualPoker.View.Notifications
{
	public static class NotifIds
	{
		public const int CAPSULE_FREE = 1;
		public const int START_NEW_LEAGUE = 2;
		public const int LEAGUE_LONG_IDLE = 3;
		public const int LEAGUE_FINISHING = 4;
		public const int SEQUENCE_REWARD = 5;
		public const int HERO_BATTLE = 6;
	}
}
