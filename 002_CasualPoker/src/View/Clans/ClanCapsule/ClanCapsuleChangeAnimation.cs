/*
 * Animates a clan chest's level and point progress from the last locally shown state up to the
 * state the server reports. The local state lives in CapsuleProgress, which is saved to
 * PlayerPrefs, so progress already shown is not replayed after a restart. A points gain animates
 * the bar, then re-checks. A level gain fills the bar, levels up, fires the animator trigger,
 * drains the bar once OnStartBlink arrives, then re-checks after OnNewLevelAnimationFinished.
 * Stale data, equal data or an unexpected state snap straight to the server values.
 * AnimationFinishedEvent fires whenever a running sequence ends. Init must run before UpdateState.
 */
using System;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanCapsule {
	public class ClanCapsuleChangeAnimation : MonoBehaviour {
		private const string RESET_TRIGGER = "Reset";
		private const string LEVEL_UP_TRIGGER = "clanCapsuleLevelUp";

		private const float BAR_ANIM_TIME = 0.2f;

		[SerializeField]
		protected ClanCapsuleLevelBar _levelBar;
		[SerializeField]
		protected Common.CommonProgressBar _progressBar;
		[SerializeField]
		protected UILabel _levelLabel;
		[SerializeField]
		protected Animator _animator;

		private ClanSettings.ClanChestLevel[] _clanChestLevels;
		private CapsuleProgress _currentProgress;
		private ClanChestInfo _lastData;
		private bool _hasCapsuleEvent;

		private EAnimState _animState;

		/// <summary>
		/// Clamps the level to the last table entry. For example, with 10 levels and a local level
		/// of 12, it reads index 9.
		/// </summary>
		private int levelPointsRequire {
			get {
				var level = _currentProgress.level;
				if (level >= _clanChestLevels.Length) {
					level = _clanChestLevels.Length - 1;
				}
				return _clanChestLevels[level].pointsRequire;
			}
		}

		private bool isInited {
			get {
				return _clanChestLevels != null;
			}
		}

		public void Init(ClanSettings.ClanChestLevel[] cl) {
			_clanChestLevels = cl;
			_levelBar.Init();
			_currentProgress = new CapsuleProgress();
			_progressBar.TweenerComplete += ProgressBarOnTweenerComplete;

			// The bar starts empty, and Rebind returns the animator to its default state.
			_progressBar.Set(0, 0);
			_animator.Rebind();
		}

		public void UpdateState(ClanChestInfo d, bool hasEvent) {
			// When the chest has just gone from active to inactive with no capsule event pending,
			// the update is queued on the EventDispatcher instead of running now. Any other update
			// cancels a queued call and runs at once.
			var isNeedAnimateEnd = _lastData != null && _lastData.active && !d.active && !hasEvent;
			_lastData = d;
			_hasCapsuleEvent = hasEvent;

			if (isNeedAnimateEnd) {
				EventDispatcher.instance.AddSingleCall(UpdateStateInternal);
			} else {
				EventDispatcher.instance.RemoveSingleCall(UpdateStateInternal);
				UpdateStateInternal();
			}
		}

		private void UpdateStateInternal() {
			// An active chest or a pending capsule event is animated. An inactive chest with
			// neither is snapped to the server state.
			if (_lastData.active || _hasCapsuleEvent) {
				CheckAnimationRun();
			} else {
				TerminateAllUpdateDataAndView();
			}
		}

		[UsedImplicitly]
		private void OnDisable() {
			// Disabling the object ends any running animation and snaps the progress and view to
			// the last server data.
			if (_lastData != null) {
				TerminateAllUpdateDataAndView();
			}
		}

		[UsedImplicitly]
		private void OnDestroy() {
			if (EventDispatcher.instance != null) {
				EventDispatcher.instance.RemoveSingleCall(UpdateStateInternal);
			}
		}

		[UsedImplicitly]
		private void OnStartBlink() {
			if (!isInited) {
				// need for editor checks
				return;
			}

			if (_animState == EAnimState.WaitForBlinkEvent) {
				_animState = EAnimState.WaitForFinishing;

				_levelBar.SetLevel(_currentProgress.level, true);
				// LevelUp has already zeroed the points, so the bar drains from the new level's
				// requirement down to 0.
				_progressBar.SetWithAnimation(levelPointsRequire, 0, levelPointsRequire, BAR_ANIM_TIME);
			} else {
				TerminateAllUpdateDataAndView("OnStartBlink() wrong state: " + _animState);
			}
		}

		[UsedImplicitly]
		private void OnNewLevelAnimationFinished() {
			if (!isInited) {
				// need for editor checks
				return;
			}

			if (_animState == EAnimState.WaitForFinishing) {
				CheckNextAnimation();
			} else {
				TerminateAllUpdateDataAndView("OnNewLevelAnimationFinished() wrong state: " + _animState);
			}
		}

		public event Action AnimationFinishedEvent;

		public bool isAnimationInProgress {
			get {
				return _animState != EAnimState.Idle;
			}
		}

		private void CheckNextAnimation() {
			// The state is reset to Idle first because CheckAnimationRun returns early while an
			// animation is in progress. The finished event fires only if no new step was started.
			var isNeedEvent = _animState != EAnimState.Idle;
			_animState = EAnimState.Idle;
			CheckAnimationRun();
			if (isNeedEvent && _animState == EAnimState.Idle) {
				AnimationFinishedEvent.Fire();
			}
		}

		private void CheckAnimationRun() {
			var cmpResult = _currentProgress.CompareProgress(_lastData);
			// The guard for older server data comes before the in-progress check, so such data
			// ends even a running animation.
			if (cmpResult < 0) {
				// state from server is older then local
				TerminateAllUpdateDataAndView();
				return;
			}

			if (isAnimationInProgress) {
				// animation is in progress
				return;
			}

			if (cmpResult == 0) {
				// same progress data
				TerminateAllUpdateDataAndView();
				return;
			}

			// A level gain takes priority over points. For example, local (2, 30) against server
			// (3, 10) first fills the bar from 30 to full and levels up, and a later pass animates
			// points from 0 to 10.
			if (_lastData.level > _currentProgress.level) {
				_animState = EAnimState.WaitToTriggerAnim;
				_progressBar.SetWithAnimation(_currentProgress.levelPoints, levelPointsRequire, levelPointsRequire, BAR_ANIM_TIME);
			} else if (_lastData.pointsTotal > _currentProgress.levelPoints) {
				_animState = EAnimState.WaitForProgressbar;
				_progressBar.SetWithAnimation(_currentProgress.levelPoints, _lastData.pointsTotal, levelPointsRequire, BAR_ANIM_TIME);
				// The local points are updated at the start of the tween, so a repeated check
				// during it already sees the new value.
				_currentProgress.SetPoints(_lastData.pointsTotal);
			}
		}

		private void ProgressBarOnTweenerComplete() {
			if (_animState == EAnimState.WaitToTriggerAnim) {
				if (_lastData.level > _currentProgress.level) {
					_currentProgress.LevelUp();
					UpdateLevelLabel();

					_animState = EAnimState.WaitForBlinkEvent;
					_animator.ResetTrigger(RESET_TRIGGER);
					_animator.SetTrigger(LEVEL_UP_TRIGGER);
				} else {
					TerminateAllUpdateDataAndView("Can't run level up animation. Level is not bigger.");
				}
			} else if (_animState == EAnimState.WaitForProgressbar) {
				CheckNextAnimation();
			} else {
				Debug.LogWarning("[ClanCapsuleChangeAnimation] progress bar complete: " + _animState);
			}
		}

		/// <summary>
		/// Any error is logged, then the local progress is overwritten with the server data. The
		/// finished event is raised if something was running, and the level-up trigger is cancelled
		/// so it cannot play afterwards.
		/// </summary>
		private void TerminateAllUpdateDataAndView(string logError = null) {
			if (!string.IsNullOrEmpty(logError)) {
				Debug.LogErrorFormat("[ClanCapsuleChangeAnimation] {0}", logError);
			}

			_currentProgress.SetAll(_lastData);
			if (_animState != EAnimState.Idle) {
				_animState = EAnimState.Idle;
				AnimationFinishedEvent.Fire();
			}

			_animator.SetTrigger(RESET_TRIGGER);
			_animator.ResetTrigger(LEVEL_UP_TRIGGER);
			UpdateView();
		}

		private void UpdateView() {
			_progressBar.Set(_currentProgress.levelPoints, levelPointsRequire);
			_levelBar.SetLevel(_currentProgress.level, false);
			UpdateLevelLabel();
		}

		private void UpdateLevelLabel() {
			_levelLabel.text = LocalizationHelper.GetLevelText(_currentProgress.level);
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void Log(string m) {
		}

		/// <summary>
		/// Saved as "level;points" under one PlayerPrefs key. When there is no saved value, or it
		/// fails to parse, loading falls back to level 11 with 0 points.
		/// </summary>
		private class CapsuleProgress {
			private const string SAVE_KEY = "ClanCapsuleChangeAnimation.Progress";
			private static readonly char[] SPLIT_CHAR = new []{';'};

			public CapsuleProgress() {
				TryToLoadProgress();
			}

			public int level {
				get;
				private set;
			}

			public int levelPoints {
				get;
				private set;
			}

			public void LevelUp() {
				++level;
				levelPoints = 0;
				Save();
			}

			public void SetPoints(int value) {
				levelPoints = value;
				Save();
			}

			public void SetAll(ClanChestInfo data) {
				level = data.level;
				levelPoints = data.pointsTotal;
				Save();
			}

			/// <summary>
			/// Returns the sign of the server data against local progress, comparing level first
			/// and points only when the levels are equal. For example, local (3, 50) against data
			/// (3, 70) gives a positive result.
			/// </summary>
			public int CompareProgress(ClanChestInfo data) {
				var cmp = data.level.CompareTo(level);
				if (cmp == 0) {
					return data.pointsTotal.CompareTo(levelPoints);
				}
				return cmp;
			}

			private void TryToLoadProgress() {
				try {
					var s = PlayerPrefs.GetString(SAVE_KEY, null);
					if (!string.IsNullOrEmpty(s)) {
						var tokens = s.Split(SPLIT_CHAR);
						level = int.Parse(tokens[0]);
						levelPoints = int.Parse(tokens[1]);
					} else {
						level = 11;
						levelPoints = 0;
					}
				} catch (Exception e) {
					Debug.LogException(e);
					level = 11;
					levelPoints = 0;
				}
			}

			private void Save() {
				var str = level + SPLIT_CHAR[0].ToString() + levelPoints;
				PlayerPrefs.SetString(SAVE_KEY, str);
			}
		}

		private enum EAnimState {
			Idle,
			WaitToTriggerAnim,
			WaitForBlinkEvent,
			WaitForFinishing,
			WaitForProgressbar,
		}
	}
}
