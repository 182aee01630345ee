/*
 * Shows a whole-screen list of all leagues, one LISlot per league, with the user's best place in
 * each league and the user's current league scrolled into view. LIWindowInfo carries the user's
 * league info and the game data controller. onShow builds or reuses the slots under the grid,
 * fills them from the last league in the array to the first, and scrolls to the current league's
 * slot.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Leagues.LeagueInfo {

public class LIWindow : PokerBaseWindow {

	[SerializeField]
	protected UIScrollView _scrollView;

	[SerializeField]
	protected UIWidget _desiredScrollBounds;

	[SerializeField]
	protected LISlot _slotPrefab;

	[SerializeField]
	protected UIGrid _slotGrid;

	/// <summary>
	/// Created on the first show and reused afterwards; rebuilt only when the league count no
	/// longer matches the slot count.
	/// </summary>
	List<LISlot> _slots;


	override public bool isWholeScreenWindow {
		get { return true; }
	}


	override protected EWindowType pokerWindowType {
		get { return EWindowType.LeagueInfos; }
	}


	override protected void onShow(BaseWindowInfo info) {
		base.onShow(info);

		LIWindowInfo i = info as LIWindowInfo;

		League[] leagues = i.gameData.leagues;

		// A count mismatch is logged as an error, the grid's children are cleared and the list is
		// dropped, so the next block recreates it at the new size.
		if (_slots != null && _slots.Count != leagues.Length) {
			Debug.LogErrorFormat(
				"[LIWindow] leagues count changed " +
				"from {0} to {1}",
				_slots.Count, leagues.Length
			);
			GameObjectUtils.ClearChildren(_slotGrid.transform);
			_slots = null;
		}

		if (_slots == null) {
			_slots = NGUIUtilsCGFDependent.AddChildren<LISlot>(_slotGrid, _slotPrefab, leagues.Length);
		}

		// Slots are filled in reverse array order: with 3 leagues, slot 0 gets leagues[2] and slot
		// 2 gets leagues[0].
		for (int leagueFromBottom = 0; leagueFromBottom < leagues.Length; leagueFromBottom++) {
			League league = leagues[leagues.Length - leagueFromBottom - 1];

			int bestPlace = i.userInfo.bestPlaces.GetBestPlaceForLeague(league.id);
			bool currentLeague = league.id == i.userInfo.league;

			_slots[leagueFromBottom].SetData(league, bestPlace, currentLeague, i.gameData);
			if (currentLeague) {
				ScrollToSlot(_slots[leagueFromBottom]);
			}
		}
	}


	void ScrollToSlot(LISlot slot) {
		NGUIUtils.ScrollToChild(
			_scrollView, slot.transform,
			_desiredScrollBounds
		);
	}
}

public class LIWindowInfo : BaseWindowInfo {
	
	public readonly LeagueUserInfo userInfo;
	public readonly IGameDataController gameData;	// for translate positions


	public LIWindowInfo(LeagueUserInfo ui, IGameDataController gd) {
		userInfo = ui;
		gameData = gd;
	}


	override public WindowType windowType {
		get {
			return PokerWindowType.Get(
				EWindowType.LeagueInfos
			);
		}
	}


	override public bool isUrgent {
		get { return true; }
	}


	override protected bool isSingle {
		get { return true; }
	}
}

}  // LeagueInfo
