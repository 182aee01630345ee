/*
 * Window parameters for the league rating that also fetch the player list. The constructor
 * subscribes to the leagues controller and requests the list. The first answer for this list id is
 * stored and raised again as LeagueListReceived; leaguePlayers stays null until then.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.PlayerProfile;
using CasualPoker.Model.Ratings;
using NorleTia.WinSystem;
using CasualPoker.Model.Leagues;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRWindowInfo : BaseWindowInfo, IDisposable {

	public event Action LeagueListReceived;


	public readonly ProfileParams profileParams;

	public readonly ILeaguesController leaguesController;

	public readonly int leagueListId;

	public readonly int leagueId;

	LeaguePlayerData[] _leaguePlayers;



	/// <summary>
	/// Defaults to the user's current league list and league.
	/// </summary>
	public LRWindowInfo(ProfileParams pp, ILeaguesController lc) : this(pp, lc, lc.leagueUserInfo.leagueListId, lc.leagueUserInfo.league) {}

	public LRWindowInfo(ProfileParams pp, ILeaguesController lc, int leagueListId, int leagueId) {
		profileParams = pp;
		leaguesController = lc;
		this.leagueListId = leagueListId;
		this.leagueId = leagueId;

		// Subscribing before the request means a reply raised during RequestLeagueList is still
		// caught.
		leaguesController.LeagueListReceived += OnLeagueListReceived;
		leaguesController.RequestLeagueList(leagueListId);
	}


	public LeaguePlayerData[] leaguePlayers {
		get { return _leaguePlayers; }
	}


	public bool isCurrentUserLeague {
		get { return leaguesController.IsCurrentUserLeague(leagueListId); }
	}


	public void Dispose() {
		leaguesController.LeagueListReceived -= OnLeagueListReceived;
	}


	override public WindowType windowType{
		get {	return PokerWindowType.Get(EWindowType.LeagueRating);	}
	}
	
	override public bool isUrgent {
		get {return true;}
	}
	
	override protected bool isSingle {
		get { return true; }
	}

	////////////////////////////////////////////////////////

	void OnLeagueListReceived(int listId, LeaguePlayerData[] players) {
		// Replies for other lists are ignored. The handler detaches after the matching reply, so
		// later replies do not overwrite the data.
		if (listId != leagueListId) {
			return;
		}
		leaguesController.LeagueListReceived -= OnLeagueListReceived;

		_leaguePlayers = players;
		LeagueListReceived.Fire();
	}
}

}  // LeagueRatings
