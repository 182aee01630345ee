/*
 * Chooses a localized hint to show under the loading bar from the current progress, but only once
 * more than 2.3 seconds have passed since loading started.
 */
using UnityEngine;

namespace CasualPoker.View.Loading
{
	public class LoadViewProgressText
	{
		private const float SHOW_PROGRESS_TEXT_TIME_THREASHOLD = 2.3f;
		
		private static readonly float[] PROGRESS_TEXT_THREASHOLDS = new[] { 0.5f, 0.8f };
		private static readonly string[] PROGRESS_TEXT_KEYS = new[] { "ET_LOAD_PROGRESS_1", "ET_LOAD_PROGRESS_2" };

		private readonly UILabel _progressText;
		
		private float _startLoadingTime;

		public LoadViewProgressText(UILabel progressText)
		{
			_progressText = progressText;
		}

		public void OnStartLoading()
		{
			_startLoadingTime = Time.time;
		}
		
		public void UpdateProgressText(float value)
		{
			string key = null;
			float passTime = Time.time - _startLoadingTime;
			if (passTime > SHOW_PROGRESS_TEXT_TIME_THREASHOLD)
			{
				// Scans thresholds from highest to lowest and takes the first one the value
				// exceeds: 0.85 gives the second key, 0.6 the first, and 0.5 or less none, which
				// hides the label.
				for (int i = PROGRESS_TEXT_THREASHOLDS.Length-1; i >= 0; i--)
				{
					if (PROGRESS_TEXT_THREASHOLDS[i] < value)
					{
						key = PROGRESS_TEXT_KEYS[i];
						break;
					}
				}
			}

			bool prActive = !string.IsNullOrEmpty(key);
			_progressText.cachedGameObject.SetActive(prActive);
			if (prActive)
			{
				_progressText.text = Locale.GetText(key);
			}
		}
	}
}
