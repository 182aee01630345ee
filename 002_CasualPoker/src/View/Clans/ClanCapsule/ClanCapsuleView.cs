/*
 * Runs the clan chest button, which shows exactly one of three views. The ready view appears when
 * a capsule event is pending and no animation is running. The active view appears while the chest
 * runs or an animation plays. The not-active view appears otherwise. Server data from SetData and
 * changes to the capsule events both pass through UpdateView into the change animation. Once an
 * animation finishes, only the views are refreshed. While the active or not-active view is shown,
 * a one-second timer counts down to the chest's end or start.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Events;
using CasualPoker.View.Bonus;
using CasualPoker.View.Capsules.Wnd;
using NorleTia.WinSystem;
using JetBrains.Annotations;
using UnityEngine;
using Utils;
using Utils.Ngui;

namespace CasualPoker.View.Clans.ClanCapsule {
	public class ClanCapsuleView : MonoBehaviour {
		[SerializeField]
		protected GameObject _readyView;
		[SerializeField]
		protected GameObject _notActiveView;
		[SerializeField]
		protected GameObject _activeView;
		[SerializeField]
		protected UILabel _activeTimer;
		[SerializeField]
		protected UILabel _notActiveTimer;
		[SerializeField]
		protected UISprite _capsuleIcon;
		[SerializeField]
		protected ClanCapsuleChangeAnimation _changeAnimation;

		private AllEventsManager _allEventsManager;
		private ClanCapsuleEventController _capsuleEvents;
		private IEventController _eventController;
		private IGameDataController _gameData;

		private ClanChestInfo _data;

		public bool isInited {
			get {
				return _allEventsManager != null;
			}
		}

		public void Init(ICommandDispatcher cd, IEventController ec, IGameDataController gd, AllEventsManager aem) {
			_allEventsManager = aem;
			_eventController = ec;
			_gameData = gd;
			_capsuleEvents = new ClanCapsuleEventController(cd);
			// Event changes arrive separately from server data and are ignored until SetData has
			// supplied chest info.
			_capsuleEvents.OnEventsChanged += OnEventsChanged;
			_eventController.RegisterBasicListener(_capsuleEvents);

			NGUIUtils.SetSprite(_capsuleIcon, ViewConstants.GetCpausleViewByCategory(CapsuleType.ECategory.clan));
			_changeAnimation.Init(_gameData.settings.clanSettings.clanChestLevels);
			_changeAnimation.AnimationFinishedEvent += OnAnimationFinishedEvent;
		}

		public void SetData(ClanChestInfo d) {
			_data = d;
			UpdateView();
		}

		private void OnDestroy() {
			// The tick timer has to be removed here, since it holds a callback on this object.
			Singleton<Timer>.instance.Remove(OnTick);
			if (_eventController != null) {
				_eventController.UnregisterListener(_capsuleEvents);
			}
		}

		private void OnEventsChanged() {
			if (_data == null) {
				// not yet data update from server end
				return;
			}

			UpdateView();
		}

		private void OnAnimationFinishedEvent() {
			if (_data == null) {
				// not yet data update from server end
				return;
			}

			UpdateViewWithoutAnimation();
		}

		[UsedImplicitly]
		private void OnClick() {
			if (_capsuleEvents == null || _data == null) {
				return;
			}

			var ce = _capsuleEvents.TryGetEvent();
			// An animation in progress, or an active chest with no pending event, opens an info
			// window for the current level's capsule. Otherwise a pending event is opened. The
			// level is clamped to the last table entry, so with 5 levels a level of 7 uses index
			// 4.
			if (_changeAnimation.isAnimationInProgress || ce == null && _data.active) {
				var level = _data.level;
				var chestLevelsCount = _gameData.settings.clanSettings.clanChestLevels;
				if (level >= chestLevelsCount.Length) {
					level = chestLevelsCount.Length - 1;
				}

				var typeId = chestLevelsCount[level].idCapsule;
				var cwi = new CapsuleWindowSimpleInfo(_gameData.GetCapsuleById(typeId));
				Singleton<NorleTia.WinSystem.WinManager>.instance.ShowWindow(cwi);
			} else if (ce != null) {
				_capsuleEvents.OpenCapsule(ce);
				_allEventsManager.StartOpenCapsule(_gameData.GetCapsuleById(ce.capsuleTypeId));
			}
		}

		private void UpdateView() {
			var ce = _capsuleEvents.TryGetEvent();

			// Whether an event is pending is passed along, so progress is still animated for an
			// inactive chest when a capsule is waiting.
			_changeAnimation.UpdateState(_data, ce != null);
			UpdateViewWithoutAnimation();
		}

		private void UpdateViewWithoutAnimation() {
			var ce = _capsuleEvents.TryGetEvent();
			_readyView.SetActive(ce != null && !_changeAnimation.isAnimationInProgress);
			_activeView.SetActive(_changeAnimation.isAnimationInProgress || ce == null && _data.active);
			_notActiveView.SetActive(ce == null && !_data.active && !_changeAnimation.isAnimationInProgress);

			// The old timer is removed before a new one is added so ticks never double up. OnTick
			// runs once right away, so the label is correct before the first second passes.
			Singleton<Timer>.instance.Remove(OnTick);
			if (_activeView.activeSelf || _notActiveView.activeSelf) {
				OnTick();
				Singleton<Timer>.instance.AddTickTimer(OnTick, 1f);
			}
		}

		private void OnTick() {
			// An active chest counts down to its end, and an inactive one counts down to its
			// start.
			if (_data.active) {
				UpdateTimeLabel(_activeTimer, _data.end);
			} else {
				UpdateTimeLabel(_notActiveTimer, _data.start);
			}
		}

		private static void UpdateTimeLabel(UILabel l, TimeMark m) {
			l.text = LocalizationHelper.GetFormatTime(m.GetTimeToFinishAsInt(), true, 2);
		}
	}
}
