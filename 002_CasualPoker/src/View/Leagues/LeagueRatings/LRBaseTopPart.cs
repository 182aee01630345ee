/*
 * Header part that shows a league's icon, chosen by league id, and its title; LRTopPart extends it
 * with details of the active league.
 */
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.Model.Leagues;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRBaseTopPart : MonoBehaviour {

	[SerializeField] protected PrefabIcon _icon;

	[SerializeField] protected UILabel _titleIcon;


	public void ShowLeague(League l) {
		_icon.SetId(l.id);
		_titleIcon.text = l.title;
	}
}

}  // LeagueRatings
