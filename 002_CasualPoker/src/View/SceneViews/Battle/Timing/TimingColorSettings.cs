/*
 * Asset holding the alarm and progress-tween parameters for the timer views; userColor and
 * opponentColor come from the base type.
 */
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Timing
{
    [CreateAssetMenu(fileName = "TimingColorSettings", menuName = "Casual Poker/TimingColorSettings")]
    public class TimingColorSettings : PlayersColorSettings
    {
        public Color alarmColor;
		public float startAlarmProgress;
		public float alarmAnimationPeriod;
		public float alarmMinAlpha;
		public Ease alarmAnimationEase;
		
		public float progressTweenTime;
		public Ease progressEase;

		
		/// <summary>
		/// True only below startAlarmProgress and not at zero: with a threshold of 0.3, progress
		/// 0.2 is alarm, while 0 and 0.5 are not.
		/// </summary>
		public bool IsAlarm(float progress)
		{
			if (progress < startAlarmProgress)
			{
				return !Mathf.Approximately(progress, 0);
			}

			return false;
		}
    }
}
