/*
 * Whole-screen league rating window with a loading state. On the first show it creates the scroll
 * content and wires the header buttons. Each show then either uses player data LRWindowInfo
 * already holds or waits for its LeagueListReceived event. When the data arrives, loading ends and
 * the list is filled. The window then shows either the active-league header with the user's row or
 * the finished-league header.
 */
using JetBrains.Annotations;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.View.Windows.Loading;
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;
using CasualPoker.Logic.Controllers;
using NorleTia.WinSystem;
using CasualPoker.Logic;
using CasualPoker.View.Leagues.LeagueInfo;
using CasualPoker.View.Windows;
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using Utils;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {
public class LRWindow : PokerWindowWithLoading {

	[SerializeField]
	protected LRScrollContentManager _scrollContentPrefab;

	[SerializeField]
	protected LRTopPart _activeLeagueTopPart;

	[SerializeField]
	protected LRBaseTopPart _finishedLeagueTopPart;

	[SerializeField]
	protected UIPanel _backPanel;

	LRWindowInfo _info;

	LRScrollContentManager _scrollContent;


	override protected EWindowType pokerWindowType {
		get { return EWindowType.LeagueRating; }
	}


	override public bool isWholeScreenWindow {
		get { return true; }
	}


	public Transform GetUserSlot() {
		return _scrollContent.GetUserSlot();
	}

	//////////////////////////////////////////////////

	override protected void onShow(BaseWindowInfo info) {
		base.onShow(info);

		_info = info as LRWindowInfo;

		// Runs once per window instance, so the header handlers are subscribed only once across
		// repeated shows.
		if (_scrollContent == null) {
			_scrollContent = GameObjectUtils.AddChildSimple(this.transform, _scrollContentPrefab);
			_scrollContent.Init(_info.profileParams, _backPanel);

			_activeLeagueTopPart.ClickScrollToUser += OnClickScrollToUser;
			_activeLeagueTopPart.ClickInfoButton += OnClickInfoButton;

			UpdateAndSortPanels();
		}

		if (_info.leaguePlayers != null) {
			// data already received
			OnLeagueListReceived();
		} else {
			_info.LeagueListReceived += OnLeagueListReceived;
		}
	}


	override protected void OnClearState() {
		base.OnClearState();

		// Drops the pending subscription and lets the info detach from the leagues controller.
		if (_info != null) {
			_info.LeagueListReceived -= OnLeagueListReceived;
			_info.Dispose();
			_info = null;
		}
	}

	///////////////////////////////////////////////

	void OnClickInfoButton() {
		// Opens the league list window for the user's league info, reusing the profile's game
		// data.
		LIWindowInfo wi = new LIWindowInfo(
			_info.leaguesController.leagueUserInfo,
			_info.profileParams.gameData
		);

		Singleton<WinManager>.instance.ShowWindow(wi);
	}


	void OnClickScrollToUser() {
		_scrollContent.ScrollToUser();
	}


	void OnLeagueListReceived() {
		LoadingComplete();

		ILeaguesController ls = _info.leaguesController;

		int leagueId = _info.leagueId;
		League league = _info.profileParams.gameData.GetLeague(leagueId);

		_scrollContent.Show(league, _info.leaguePlayers);

		// Asks the controller whether this list is the user's current one; only then is the
		// countdown header shown with the user's row.
		bool currentUserLeague = _info.isCurrentUserLeague;

		_activeLeagueTopPart.gameObject.SetActive(currentUserLeague);
		_finishedLeagueTopPart.gameObject.SetActive(!currentUserLeague);

		if (currentUserLeague) {
			int userIndex = FindUserIndex(
				_info.leaguePlayers,
				_info.profileParams.userId
			);

			_activeLeagueTopPart.Show(
				league,
				_info.leaguePlayers[userIndex],
				ls.leagueUserInfo.timeToEnd
			);
		} else {
			_finishedLeagueTopPart.ShowLeague(league);
		}
	}

	int FindUserIndex(LeaguePlayerData[] arr, int userId) {
		// Linear search by player id; a miss is logged as an error.
		for (int i = 0; i < arr.Length; i++) {
			if (arr[i].id == userId) {
				return i;
			}
		}

		Debug.LogError("[LRWindow] can't find user in arr: " + userId);
		return 99;
	}
}

}  // LeagueRatings
