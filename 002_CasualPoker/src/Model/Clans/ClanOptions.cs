/*
 * Editable clan settings: title, open or closed type, description, icon number and minimum league.
 */
namespace CasualPoker.Model.Clans
{
	public class ClanOptions
	{
		public enum EType
		{
			undefined = 0,
			Open = 1,
			Closed = 2,
		}

		public string title;

		public EType type;

		public string description;

		public int icon;

		public int leagueMin;
	}
}
