/*
 * Shared data and callbacks for the rating slots: the scroll manager sets the league and its
 * player count, and a subclass supplies the rest.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Leagues;

namespace CasualPoker.View.Leagues.LeagueRatings {

public abstract class LRContext {
	
	public abstract int userId { get; }


	public League league;


	public int userCountInLeague;


	public abstract IGameDataController gameData { get; }


	abstract public bool IsNeedToShowUserView(int playerId);


	abstract public void OnClickPlayerSlot(int playerId);
}

}  // LeagueRatings
