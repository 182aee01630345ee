/*
 * Fills the league block of a profile: looks up the league title through GameDataHelper by the id
 * in the profile data, and shows that id's icon, the player's place and the points with group
 * separators (12345 becomes 12,345 under an English culture).
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.View.Clans.ClanIcons;
using UnityEngine;

namespace CasualPoker.View.Windows.PlayerProfile
{
public class PlayerProfileLeaguePart : MonoBehaviour
{
	[UnityEngine.SerializeField]
	protected UILabel _title;
	[UnityEngine.SerializeField]
	protected PrefabIcon _icon;
	[UnityEngine.SerializeField]
	protected UILabel _place;
	[UnityEngine.SerializeField]
	protected UILabel _points;

	public void SetData(ProfileScreenData.LeagueData ld, IGameDataController gd)
	{
		var league = GameDataHelper.GetLeague(gd, ld.leagueId);
		_title.text = league.title;
		_icon.SetId(ld.leagueId);
		_place.text = ld.place.ToString();
		_points.text = ld.points.ToString("N0");
	}
}
}
