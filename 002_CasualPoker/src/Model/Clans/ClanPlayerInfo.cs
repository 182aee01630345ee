/*
 * Short clan record with id, title, icon, role and tag.
 */
namespace CasualPoker.Model.Clans
{
	public class ClanPlayerInfo
	{
		public int id;

		public string title;

		public int icon;

		public ClanRole role;

		public string tag;

		public string GetTagViewStr()
		{
			// Guards the call to ClanInfo.GetTagViewStr, which reads tag[0].
			if (string.IsNullOrEmpty(tag))
			{
				return null;
			}
			return ClanInfo.GetTagViewStr(tag);
		}
	}
}
