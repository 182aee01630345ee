/*
 * Clan search criteria that can be reset to defaults or copied field by field.
 */
namespace CasualPoker.Model.Clans
{
	public class ClanSearchFilter
	{
		public string name;
		public bool allTypes;
		public int membersMin;
		public int membersMax;
		public int leagueMin;

		public void Reset()
		{
			// Reset leaves name empty rather than null.
			name = string.Empty;
			allTypes = false;
			membersMin = 0;
			membersMax = 0;
			leagueMin = 0;
		}

		public ClanSearchFilter Clone()
		{
			// Returns an independent copy, so editing the clone leaves this filter unchanged.
			return new ClanSearchFilter
			{
				name = name,
				allTypes = allTypes,
				membersMin = membersMin,
				membersMax = membersMax,
				leagueMin = leagueMin,
			};
		}
	}
}
