/*
 * Draws one player's move timer. It shows a set of progress-bar sprites filled by a DOTween tween,
 * a pulsing alpha tween once the turn timer enters the alarm range, and a separate integer
 * countdown label for time-bank mode. Init must run first, since it creates the countdown label
 * and stores the settings every other method reads. A caller uses ShowTurnTimer with the current
 * progress, or ShowTimeBank once and then TickTimeBank per tick, and Hide to reset.
 */
using CasualPoker.Audio;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Timing
{
    public class TimerView : MonoBehaviour
    {
        [SerializeField]
		protected UISprite[] _progressBarParts;

        [SerializeField] protected UIProgressBar[] _alarmProgressBars;
        [SerializeField] protected GameObject      _alarmView;
        
        [SerializeField] protected Transform _timeBankParent;
        [SerializeField]
		protected UILabel _timeBankPrefab;
        
        [SerializeField]
		protected GameObject _progressView;

        private TimingColorSettings _settings;
        private bool                _isUser;

        private UILabel _timeBank;
		private int     _timeBankLeft;
		
		private Tweener _alarmTweener;
		private Tweener _progressTweener;


		/// <summary>
		/// True from ShowTimeBank until the next ShowTurnTimer or Hide; callers use it to choose
		/// between ShowTimeBank and TickTimeBank.
		/// </summary>
		public bool isTimeBankMode { get; private set; }


		public void Init(TimingColorSettings s, bool isUser, Transform timeBankOptionalParent = null)
		{
			_settings = s;
			_isUser = isUser;

			// When a parent is given, the countdown label's holder is moved under it before the
			// label is created there.
			if (timeBankOptionalParent != null)
			{
				_timeBankParent.SetParent(timeBankOptionalParent);
			}

			_timeBank = _timeBankParent.AddChildSimple(_timeBankPrefab);
			
			// A value of 0 only hides the progress view through CheckProgressView; the bar fill
			// amounts are left as they were.
			SetProgressDirect(0);
			Hide();
		}

		/// <summary>
		/// Kills both tweens so neither keeps calling SetAlpha or SetProgressDirect on bars of a
		/// destroyed view.
		/// </summary>
		private void OnDestroy()
		{
			KillAlarmTweener();
			KillProgressTweener();
		}

		public void ShowTurnTimer(float progress)
		{
			_timeBank.cachedGameObject.SetActive(false);
			isTimeBankMode = false;
			
			SetProgress(progress);

			// Alarm is checked on every call, so crossing the threshold in either direction
			// switches colour and alarm view on the next update.
			if (_settings.IsAlarm(progress))
			{
				UpdateAlarmState();
			}
			else
			{
				UpdateNormalState();
			}
		}

		public void ShowTimeBank(float secondsToFinish)
		{
			SetAlarmView(false);
			_timeBank.cachedGameObject.SetActive(true);
			
			SetProgress(0);
			KillAlarmTweener();

			isTimeBankMode = true;
			
			// Rounded once here, e.g. 4.6 seconds shows 5; after that TickTimeBank counts down by
			// one per call without reading the seconds again.
			_timeBankLeft = Mathf.RoundToInt(secondsToFinish);
			_timeBank.text = _timeBankLeft.ToString();
		}

		public void TickTimeBank()
		{
			// Clamped at zero, so extra ticks after the bank is spent keep showing 0.
			if (_timeBankLeft > 0)
			{
				_timeBankLeft--;
			}
			
			_timeBank.text = _timeBankLeft.ToString();

			if (_isUser)
			{
				CPAudioController.PlayEvent(EEventTag.BattleTimeBank);
			}
		}

		public void Hide()
		{
			_timeBank.cachedGameObject.SetActive(false);
			
			SetProgress(0);
			KillAlarmTweener();

			isTimeBankMode = false;
		}
        
		
		private void UpdateNormalState()
		{
			KillAlarmTweener();
			
			SetColor(_isUser ? _settings.userColor : _settings.opponentColor);
			SetAlarmView(false);
		}

		private void UpdateAlarmState()
		{
			// Created only when none exists, so calling this on every tick keeps one pulse running
			// instead of restarting it.
			if (_alarmTweener == null)
			{
				_alarmTweener = DOTween.To(SetAlpha, 1, _settings.alarmMinAlpha, _settings.alarmAnimationPeriod);
				// A loop count of -1 repeats forever, fading alpha from 1 to alarmMinAlpha and
				// back until KillAlarmTweener.
				_alarmTweener.SetLoops(-1, LoopType.Yoyo);
				_alarmTweener.SetEase(_settings.alarmAnimationEase);
			}
			
			SetColor(_settings.alarmColor);
			SetAlarmView(true);
		}

		private void SetProgress(float value)
		{
			// The running tween is killed first so two tweens never write the fill at once.
			KillProgressTweener();

			var progressActive = CheckProgressView(value);

			if (progressActive)
			{
				// Tweens from the first bar's current fill, so all bars share one value and the
				// array needs at least one element.
				_progressTweener = DOTween.To(SetProgressDirect, _progressBarParts[0].fillAmount, value,
				                              _settings.progressTweenTime);
				_progressTweener.SetEase(_settings.progressEase);
			}
		}
		
		private void SetProgressDirect(float value)
		{
			// Runs on every tween step, so the whole progress view hides as soon as a value
			// reaches 0.01 or below.
			var show = CheckProgressView(value);

			if (!show)
			{
				return;
			}

			foreach (var p in _progressBarParts)
			{
				p.fillAmount = value;
			}

			if (_alarmProgressBars != null)
			{
				foreach (var b in _alarmProgressBars)
				{
					b.value = value;
				}
			}
		}

		/// <summary>
		/// Values at or below 0.01 count as empty: 0.005 hides the progress view and returns false,
		/// 0.02 shows it.
		/// </summary>
		private bool CheckProgressView(float value)
		{
			var show = value > 0.01f;
			
			_progressView.SetActive(show);
			return show;
		}

		private void SetColor(Color value)
		{
			foreach (var p in _progressBarParts)
			{
				p.color = value;
			}
		}

		private void SetAlpha(float value)
		{
			foreach (var p in _progressBarParts)
			{
				p.alpha = value;
			}
		}

		private void KillAlarmTweener()
		{
			if (_alarmTweener != null)
			{
				_alarmTweener.Kill();
				_alarmTweener = null;
			}
		}
		
		private void KillProgressTweener()
		{
			if (_progressTweener != null)
			{
				_progressTweener.Kill();
				_progressTweener = null;
			}
		}

		/// <summary>
		/// Turning the alarm on plays the low-timer audio event only for the user's timer; the
		/// alarm object is optional.
		/// </summary>
		private void SetAlarmView(bool value)
		{
			if (value && _isUser)
			{
				CPAudioController.PlayEvent(EEventTag.BattleLowTimer);
			}
			
			if (_alarmView != null)
			{
				_alarmView.SetActive(value);
			}
		}
    }
}
