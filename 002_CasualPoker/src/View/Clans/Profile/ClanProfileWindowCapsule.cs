/*
 * Shows the clan chest on the profile window's capsule tab. SetData toggles the active and
 * inactive views, writes the same level text to every level label and fills the progress bar only
 * for an active chest. It then refreshes the time-to-finish label once a second through
 * Timer.instance. ClearState, which OnDestroy also runs, stops that tick.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Clans;
using CasualPoker.View.Common;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Clans.Profile
{
	public class ClanProfileWindowCapsule : MonoBehaviour
	{
		[SerializeField]
		protected UISprite _capsuleIcon;
		[SerializeField]
		protected GameObject _activeView;
		[SerializeField]
		protected GameObject _notActiveView;
		[SerializeField]
		protected UILabel[] _levelLabels;
		[SerializeField]
		protected UILabel _timerLabel;
        [SerializeField]
        protected CommonProgressBar _progressBar;

        private ClanChestInfo _data;

		private void Awake()
		{
			_capsuleIcon.SetSprite(ViewConstants.GetCpausleViewByCategory(CapsuleType.ECategory.clan));
		}
		
		private void OnDestroy()
		{
			ClearState();
		}

		public void SetData(ClanChestInfo data)
		{
			_data = data;

			_activeView.SetActive(_data.active);
			_notActiveView.SetActive(!_data.active);

			var levelPatern = string.Format("{0} : {1}/{2}", Locale.GetText("ET_LEVEL"), _data.level, 10);
			foreach (var levelLabel in _levelLabels)
			{
				levelLabel.text = levelPatern;
			}

			if (_data.active)
			{
				_progressBar.Set(_data.pointsTotal, _data.pointsRequire);
			}
			
			UpdateTime();
			
			// Removing first keeps a single tick registered when SetData runs again on every clan
			// update.
			Timer.instance.Remove(OnTick);
			Timer.instance.Add(OnTick, 1, -1);
		}
		
		public void ClearState()
		{
			Timer.instance.Remove(OnTick);
		}

		private void OnTick()
		{
			UpdateTime();
		}

		private void UpdateTime()
		{
			_timerLabel.text = LocalizationHelper.GetFormatTime(_data.currentTimer.GetTimeToFinishAsInt());
		}
	}
}
