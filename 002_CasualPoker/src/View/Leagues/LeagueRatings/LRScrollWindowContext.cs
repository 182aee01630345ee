/*
 * Context for the rating window, built from profile parameters. The user id and game data come
 * from those parameters, only the user's own row shows the user view, and clicking a row opens
 * that player's profile.
 */
using CasualPoker.View.Windows.PlayerProfile;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRScrollWindowContext : LRContext {

	override public int userId {
		get { return _profileParams.userId; }
	}


	override public Logic.Controllers.IGameDataController gameData {
		get { return _profileParams.gameData; }
	}


	readonly ProfileParams _profileParams;


	public LRScrollWindowContext(ProfileParams pp) {
		_profileParams = pp;
	}


	override public bool IsNeedToShowUserView(int playerId) {
		return _profileParams.userId == playerId;
	}


	override public void OnClickPlayerSlot(int playerId) {
		PlayerProfileWindowInfo.ShowPlayer(playerId, _profileParams);
	}
}

}  // LeagueRatings
