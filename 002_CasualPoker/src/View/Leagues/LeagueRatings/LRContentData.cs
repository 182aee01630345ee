/*
 * One row of the league rating scroll: an optional player and an optional reward band, from which
 * state picks the slot type.
 */
using Scroll.Content;
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRContentData : BaseContentData {

	public enum EState {
		Empty,
		Reward,
		SimplePlayer
	}


	public LeaguePlayerData playerData;

	public League.RewardInfo reward;


	/// <summary>
	/// No player and no reward gives Empty; a reward alone gives Reward; a player without a reward
	/// throws.
	/// </summary>
	public EState state {
		get {
			if (playerData == null) {
				return reward != null ? EState.Reward : EState.Empty;
			} else if (reward != null) {
				return EState.SimplePlayer;
			} else {
				throw new System.Exception("[PH-3002] now all the players should be with rewards!");
			}
		}
	}
}

}  // LeagueRatings
