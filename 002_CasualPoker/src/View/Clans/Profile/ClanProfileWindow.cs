/*
 * Drives the whole-screen clan profile window. It shows a clan's header, stats and member list on
 * the info tab and the clan chest on the capsule tab, and sends join, leave and related clan
 * requests. onShow takes a ClanProfileWindowInfo and selects the info tab. If the info already
 * holds a ClanInfo, the view is filled at once; otherwise it waits for the info's GetDataEvent,
 * and later events rerender through UpdateView. Clan actions show a wait window and close the
 * whole window on the dispatcher's OK response. OnClearState undoes the subscriptions on the info
 * and the dispatcher and closes any wait window.
 */
using System;
using System.Collections.Generic;
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Common;
using CasualPoker.View.Common.Tabs;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Loading;
using CasualPoker.View.Windows.PlayerProfile;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Clans;
using JetBrains.Annotations;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Clans.Profile
{
	public class ClanProfileWindow : PokerWindowWithLoading
	{
		private const string NO_CLAN_DESC_KEY = "ET_CLAN_PROFILE_NO_DESC";
		
		[SerializeField]
		protected UILabel _title;
		[SerializeField]
		protected PrefabIcon _icon;
		[SerializeField]
		protected UILabel _tag;
		[SerializeField]
		protected UILabel _description;
		
		[SerializeField]
		protected UILabel _clanType;
		[SerializeField]
		protected UILabel _members;
		[SerializeField]
		protected UILabel _leagueMin;
		
		[SerializeField]
		protected UIScrollView _playersScrollView;
		[SerializeField]
		protected UIGrid _playersGrid;
		[SerializeField]
		protected ClanPlayerListSlot _slotPrefab;
		
		[SerializeField]
		protected ClanProfileActionButtons _actionButtons;
		
		[SerializeField]
		protected ClanProfileWindowCapsule _capsuleView;
		
		[SerializeField]
		protected GameObject _infoView;
		
		[SerializeField]
		protected GameObject _capsuleRatingLabel;
		[SerializeField]
		protected GameObject _infoRatingLabel;
		
		[SerializeField]
		protected Transform _tabButtonsParent;
		[SerializeField]
		protected TabButtonController _tabsPrefab;
		
		[SerializeField]
		protected GameObject _notParticipateLabel;
		
		/// <summary>
		/// Pool of member slots that only grows; slots beyond the current member count are
		/// deactivated, not destroyed.
		/// </summary>
		private List<ClanPlayerListSlot> _playersSlots;
		
		private TabButtonController _tabs;
		
		private ClanProfileWindowInfo _info;
		/// <summary>
		/// Closer for the wait window shown by SendClanAction; non-null means a clan action is
		/// still waiting for its OK response.
		/// </summary>
		private Action _waitCallback;
		
		/// <summary>
		/// Sorted copy of the last member array shown. Its count decides whether the scroll resets,
		/// and UpdateNotParticipatedLabel scans it.
		/// </summary>
		private List<ClanPlayerData> _lastPlayerData;
		
		protected override EWindowType pokerWindowType { get { return EWindowType.ClanProfile; } }
		
		private bool IsInfoTab()
		{
			// Index 0 is the info tab and index 1 the capsule tab, in the order of the titles
			// passed to _tabs.Init.
			return _tabs.curIndex == 0;
		}
		
		public override bool isWholeScreenWindow { get { return true; } }
		public override bool isNeedToUseBlur { get { return true; } }
		
		protected override void Init()
		{
			base.Init();
			_playersSlots = new List<ClanPlayerListSlot>();
			
			_tabs = GameObjectUtils.AddChildSimple<TabButtonController>(_tabButtonsParent, _tabsPrefab);
			_tabs.TabSelectedEvent += OnTabSelectedEvent;
			_tabs.Init(new []{Locale.GetText("ET_CLAN_PROFILE_TITLE"), Locale.GetText("ET_CLAN_PROFILE_CAPSULE")});
			_lastPlayerData = new List<ClanPlayerData>();
		}
		
		protected override void onShow(BaseWindowInfo info)
		{
			base.onShow(info);
			_info = info as ClanProfileWindowInfo;
			
			// Selecting tab 0 on every show drops a tab left from an earlier showing.
			// UpdateTabsVisibility also draws the member list if data is already cached.
			_tabs.SelectTab(0);
			UpdateTabsVisibility();
			
			// With cached data the view is filled now; otherwise the loading state lasts until the
			// clan info requested by ClanProfileWindowInfo arrives.
			if (_info.data != null)
			{
				OnGetData();
			}
			else
			{
				_info.GetDataEvent += OnGetData;
			}
		}
		
		protected override void OnClearState()
		{
			base.OnClearState();
			// Stops the chest timer, drops every info and dispatcher subscription and closes a
			// pending wait window, so nothing from the previous clan keeps calling into this
			// window.
			_capsuleView.ClearState();
			ClearInfo();
			ClearWaitCallback();
		}
		
		protected override IOpenCloseAnimation CreateRealOpenCloseAnimation()
		{
			return new WindowEmptyAnimation();
		}
		
		[UsedImplicitly]
		public void OnClickSendRequest()
		{
			// Added before SendClanAction adds its own handler, so one OK response both shows the
			// request-sent modal and closes the window.
			_info.profileParams.dispatcher.OnOkResponse += OnSendRequestOkResponse;
			SendClanAction(new ClanRequestDto(EServerCommand.ClanJoinRequest, _info.clanId));
		}

		[UsedImplicitly]
		public void OnClickEnter()
		{
			_info.RemoveCachedProfile();
			SendClanAction(new ClanRequestDto(EServerCommand.ClanJoinOpen, _info.clanId));
		}
		
		[UsedImplicitly]
		public void OnClickLeave()
		{
			PokerWinUtils.OpenConfirmWindow(() =>
			{
				_info.RemoveCachedProfile();
				SendClanAction(new BaseRequestDto(EServerCommand.ClanLeave));
			});
		}

		[UsedImplicitly]
		public void OnClickLiquidate()
		{
			PokerWinUtils.OpenConfirmWindow(() =>
			{
				SendClanAction(new BaseRequestDto(EServerCommand.ClanLeave));
			});
		}
		
		[UsedImplicitly]
		public void OnClickEdit()
		{
			ClanEditWindowInfo info = new ClanEditWindowInfo(
				_info.clanId,
				_info.profileParams.clanProfiles,
				_info.profileParams.dispatcher,
				_info.profileParams.errorHandler,
				_info.profileParams.gameData.leagues
			);
			
			WinManager.instance.ShowWindow(info);
		}
		
		private void SendClanAction(BaseRequestDto req)
		{
			// After OnClearState there is no info, so no request is sent and no wait window is
			// shown.
			if (_info == null)
			{
				return;
			}
			
			// The closer is kept so OnOkResponse can tell that this window started the request.
			_waitCallback = WaitWindow.Show();
			_info.profileParams.dispatcher.OnOkResponse += OnOkResponse;
			_info.profileParams.dispatcher.SendCommand(req);
		}
		
		private void OnOkResponse()
		{
			_info.profileParams.dispatcher.OnOkResponse -= OnOkResponse;
			
			// Closes the wait window and then the window itself. If OnClearState already cleared
			// the callback, the window is not closed from here.
			if (_waitCallback != null)
			{
				ClearWaitCallback();
				Close();
			}
		}
		
		private void OnSendRequestOkResponse()
		{
			_info.profileParams.dispatcher.OnOkResponse -= OnSendRequestOkResponse;
			PokerWinUtils.OpenInfoModalWindow(Locale.GetText("ET_CLAN_REQUEST_IS_SENT"));
		}
		
		private void OnUpdateData()
		{
			UpdateView();
		}

		private void OnGetData()
		{
			// Swaps the first-data handler for the update handler, so LoadingComplete runs once
			// and later clan updates only rerender.
			_info.GetDataEvent -= OnGetData;
			_info.GetDataEvent += OnUpdateData;
			
			LoadingComplete();
			UpdateView();
		}

		private void OnTabSelectedEvent(int index)
		{
			UpdateTabsVisibility();
		}
		
		private void UpdateTabsVisibility()
		{
			var isInfo = IsInfoTab();
			
			_infoView.SetActive(isInfo);
			_capsuleView.gameObject.SetActive(!isInfo);
			
			_infoRatingLabel.SetActive(isInfo);
			_capsuleRatingLabel.SetActive(!isInfo);
			
			// Before data arrives, a tab switch only toggles views. With data, the member list is
			// resorted for the new tab and its scroll is reset.
			if (_info != null && _info.data != null)
			{
				UpdatePlayers(_info.data.users, true);
			}
		}
		
		private void UpdateView()
		{
			_title.text = _info.data.options.title;
			_icon.SetId(_info.data.options.icon);
			_tag.text = _info.data.GetTagViewStr();
			// A description that IsEmptyOrZero reports as empty is replaced by the localized
			// no-description text.
			_description.text = _info.data.options.description.IsEmptyOrZero() ? Locale.GetText(NO_CLAN_DESC_KEY) : _info.data.options.description;
			
			_leagueMin.text = _info.profileParams.gameData.GetLeague(_info.data.options.leagueMin).title;
			_clanType.text = LocalizationHelper.GetClanType(_info.data.options.type);
			_members.text = LocalizationHelper.GetProgressString(_info.data.membersTotal, _info.data.membersLimit);
			
			var user = _info.profileParams.user;
			_actionButtons.UpdateView(_info.data, user, _info.profileParams.gameData.settings.clanSettings);
			_capsuleView.SetData(_info.data.chestInfo);
			// A plain data update keeps the scroll position unless the member count changed.
			UpdatePlayers(_info.data.users, false);
		}
		
		private void UpdatePlayers(ClanPlayerData[] data, bool forceResetScroll)
		{
			var isInfo = IsInfoTab();
			
			// For example, a render with 12 members after one with 11 resets the scroll even when
			// not forced.
			var needResetScroll = forceResetScroll || data.Length != _lastPlayerData.Count;
			
			_lastPlayerData.Clear();
			_lastPlayerData.AddRange(data);
			
			// The comparer reads a static flag, so the flag must be set before Sort.
			ClanProfileWindowPlayersSort.SetIsInfo(isInfo);
			_lastPlayerData.Sort(ClanProfileWindowPlayersSort.Sort);
			
			if (needResetScroll)
			{
				_playersScrollView.ResetPosition();
			}
			
			// Only missing slots are created. With 15 members and 12 pooled slots, 3 are added,
			// and the loop subscribes just those 3, assuming AddChildren appends them to the end
			// of the list.
			var diffCount = _lastPlayerData.Count - _playersSlots.Count;
			if (diffCount > 0)
			{
				_playersGrid.AddChildren(_slotPrefab, _playersSlots, diffCount);
				for (int i = _playersSlots.Count - diffCount; i < _playersSlots.Count; i++)
				{
					_playersSlots[i].ShowProfileEvent += OnShowProfile;
				}
			}
			
			for (var i = 0; i < _lastPlayerData.Count; i++)
			{
				var slot = _playersSlots[i];
				// Marks the slot of the player who is viewing the window.
				var active = _lastPlayerData[i].id == _info.profileParams.user.playerData.id;
				
				// Slot names are even three-digit numbers (002, 004, 006 for indices 0, 1, 2),
				// which leaves the odd names free for the not-participated label.
				slot.name = GetNameIndexInGrid(i).ToString("D3");
				
				slot.SetData(_lastPlayerData[i], i, active, isInfo);
				slot.gameObject.SetActive(true);
			}
			
			for (var i = _lastPlayerData.Count; i < _playersSlots.Count; i++)
			{
				_playersSlots[i].gameObject.SetActive(false);
			}
			
			UpdateNotParticipatedLabel();
			
			_playersGrid.Reposition();

			// Reset again after Reposition, once the grid's children have been laid out anew.
			if (needResetScroll)
			{
				_playersScrollView.ResetPosition();
			}
		}
		
		private void UpdateNotParticipatedLabel()
		{
			var show = false;
			if (!IsInfoTab())
			{
				// Relies on the capsule-tab sort putting players without chest points after those
				// with points, so the first one found starts the non-participating block.
				int firstNotParticipated = -1;
				for (var i = 0; i < _lastPlayerData.Count; i++)
				{
					if (!_lastPlayerData[i].pointsChest.HasValue)
					{
						firstNotParticipated = i;
						break;
					}
				}
				
				if (firstNotParticipated >= 0)
				{
					show = true;
					// Takes the odd name just below that slot's: first index 3 gives slot name
					// 008, so the label becomes 007.
					_notParticipateLabel.name = (GetNameIndexInGrid(firstNotParticipated)-1).ToString("D3");
				}
			}
			
			_notParticipateLabel.SetActive(show);
		}
		
		private void OnShowProfile(int playerId)
		{
			PlayerProfileWindowInfo.ShowPlayer(playerId, _info.profileParams);
		}
		
		private void ClearInfo()
		{
			if (_info != null)
			{
				_info.GetDataEvent -= OnGetData;
				_info.GetDataEvent -= OnUpdateData;
				
				_info.profileParams.dispatcher.OnOkResponse -= OnOkResponse;
				_info.profileParams.dispatcher.OnOkResponse -= OnSendRequestOkResponse;
				
				// Dispose removes the info's clan-profile listeners. Removing handlers that were
				// never added has no effect.
				_info.Dispose();
				_info = null;
			}
		}

		private void ClearWaitCallback()
		{
			if (_waitCallback != null)
			{
				_waitCallback.Invoke();
				_waitCallback = null;
			}
		}
		
		/// <summary>
		/// Maps index i to (i+1)*2, so 0 becomes 2 and 4 becomes 10. Names minus one therefore stay
		/// odd and never drop below 1.
		/// </summary>
		private static int GetNameIndexInGrid(int arrayIndex)
		{
			return (arrayIndex+1) * 2;
		}
	}
}
