/*
 * Fills and drives the variable-height league rating scroll. Init creates the window context, the
 * slot pool and the data list. Show stores the league and player count in the context, builds one
 * row per rewarded player plus a trailing empty row, hands the rows to the base manager and jumps
 * to the user's row. Row heights come from the pool's prefabs, and each new cell receives the
 * pool.
 */
using System.Collections.Generic;
using CasualPoker.View.Windows.PlayerProfile;
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;
using Scroll.Content;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {
public class LRScrollContentManager : VariousHeightContentManager {

	[SerializeField]
	protected LRSlotsPool _elementPool;

	[SerializeField]
	protected UIWidget _desiredScrollBounds;

	[SerializeField]
	protected Transform _backDragTrans;

	LRContext _context;

	List<BaseContentData> _data;


	public void Init(ProfileParams pp, UIPanel backPanel) {
		_context = new LRScrollWindowContext(pp);
		_data = new List<BaseContentData>();

		_elementPool.Init(_context);
		TryInit();

		// Passing true keeps the world position while moving the transform under the back panel.
		_backDragTrans.SetParent(backPanel.cachedTransform, true);
		NGUITools.MarkParentAsChanged(_backDragTrans.gameObject);
	}

	public void Show(League league, LeaguePlayerData[] leaguePlayers) {
		// Set before FillScrollData, which reads league.reward, and before the rows are filled,
		// since player slots read both values for their indicators.
		_context.userCountInLeague = leaguePlayers.Length;
		_context.league = league;

		FillScrollData(leaguePlayers);
		SetData(_data);

		ScrollToTheUserInstant();
		ManualUpdate();
	}


	public Transform GetUserSlot() {
		int userIndex = FindUserIndex();
		if (userIndex < 0) {
			Debug.LogError("[LRScrollContentManager] can't find user in data");
			return null;
		}

		BaseContentSlot slot = GetSlot(userIndex);
		if (slot == null) {
			Debug.LogError("[LRScrollContentManager] can't find slot for user");
			return null;
		}

		return slot.transform;
	}


	public void ScrollToUser() {
		ScrollToUser(false);
	}


	override protected int GetSlotHeight(int index, BaseContentData data) {
		return _elementPool.GetHeight(data as LRContentData);
	}


	override protected void OnContentCreate(BaseContent content) {
		LRScrollContent clanSlot = content as LRScrollContent;

		clanSlot.Init(_elementPool);
	}


	void ScrollToTheUserInstant() {
		ScrollToUser(true);
	}

	//////////////////////////////////////////////////////

	void ScrollToUser(bool instant) {
		Transform userSlot = GetUserSlot();
		if (userSlot == null) {
			// When the user has no row or no slot, the view is reset instead of scrolled.
			_scrollView.ResetPosition();
		} else {
			NGUIUtils.ScrollToChild(
				_scrollView,
				userSlot,
				_desiredScrollBounds,
				11f,
				instant
			);
		}
	}


	int FindUserIndex() {
		int userId = _context.userId;
		for (int i = 0; i < _data.Count; i++) {
			LRContentData lrData = _data[i] as LRContentData;
			if (lrData.playerData != null && lrData.playerData.id == userId) {
				return i;
			}
		}

		return -1;
	}


	void FillScrollData(LeaguePlayerData[] leaguePlayers) {
		_data.Clear();
		
		for (int i = 0; i < _context.league.reward.Length; i++) {
			League.RewardInfo rewardInfo = _context.league.reward[i];

			// Places are 1-based and array indices 0-based, so a band from 4 to 10 takes
			// leaguePlayers[3] to [9]. The loop stops early at the first index where GetValueSave
			// gives null.
			for (int playerIndex = rewardInfo.fromPlace - 1; playerIndex < rewardInfo.toPlace; playerIndex++) {
				LeaguePlayerData playerData = leaguePlayers.GetValueSave(playerIndex);
				if (playerData == null) {
					// last reward not started
					break;
				}

				LRContentData cd = new LRContentData();
				cd.playerData = playerData;
				cd.reward = rewardInfo;

				_data.Add(cd);
			}
		}

		// Trailing row with neither a player nor a reward, which has the Empty state.
		_data.Add(new LRContentData());
	}
}

}  // LeagueRatings
