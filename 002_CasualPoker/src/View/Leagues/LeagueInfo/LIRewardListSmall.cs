/*
 * A reward list that also shows a localized place label.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Leagues.LeagueRatings;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueInfo
{
	public class LIRewardListSmall : LRRewardList
	{
		private const string PLACE_KEY = "ET_LEAGUE_INFO_PLACE_[NUM]";
		
		[SerializeField]
		protected UILabel _textPlace;

		public void SetPlace(int place)
		{
			// Place 2 gives the key ET_LEAGUE_INFO_PLACE_2, which is then looked up through
			// Locale.
			var key = PLACE_KEY.Replace("[NUM]", place.ToString());
			var placeText = Locale.GetText(key);
			_textPlace.text = placeText;
		}
	}
}
