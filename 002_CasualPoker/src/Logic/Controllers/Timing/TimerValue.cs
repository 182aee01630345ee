/*
 * A countdown value. secondsToFinish is the time left on the mark, capped at the max, and progress
 * is that value divided by the max, clamped to 0..1. For example, a max of 20 with 5 seconds left
 * gives 0.25; no mark, or a max of 0 or less, gives 0.
 */
using Utils;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Timing
{
	public class TimerValue
	{
		private TimeMark _timeMark;
		private float _maxValue;

		public TimerValue()
		{
		}

		public float progress
		{
			get
			{
				if (_maxValue <= 0)
				{
					return 0;
				}
				return Mathf.Clamp01(secondsToFinish / _maxValue);
			}
		}
		
		public float secondsToFinish
		{
			get
			{
				if (_timeMark == null)
				{
					return 0;
				}
				return Mathf.Min(_maxValue, _timeMark.GetTimeToFinish());
			}
		}

		public void SetMaxValue(float value)
		{
			_maxValue = value;
		}

		public void SetSecondsToFinish(TimeMark timeMark)
		{
			_timeMark = timeMark;
		}
	}
}
