/*
 * Slot for a reward band row: shows the band's reward and its place range.
 */
using CasualPoker.Logic.Controllers.Localization;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRRewardSlot : LRBaseSlot {

	[SerializeField]
	protected UILabel _placesLabel;


	override public LRContentData.EState targetState {
		get { return LRContentData.EState.Reward; }
	}


	override public void SetData(LRContentData contentData) {
		TryToShowReward(contentData);

		// A band from 4 to 4 shows "4"; a band from 4 to 10 takes its text from GetDiapasone(4,
		// 10).
		bool oneRow = contentData.reward.fromPlace == contentData.reward.toPlace;
		if (oneRow) {
			_placesLabel.text = contentData.reward.fromPlace.ToString();
		} else {
			_placesLabel.text = LocalizationHelper.GetDiapasone(
				contentData.reward.fromPlace,
				contentData.reward.toPlace
			);
		}
	}
}

}  // LeagueRatings
