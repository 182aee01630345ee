/*
 * Displays one capsule timer slot in one of three states: empty, counting down or ready to open.
 * SetEvent looks up the event's capsule type and shows its moneySoftMin as soft money, then
 * UpdateAll toggles the views from the event's time mark. Init must run before SetEvent, because
 * SetEvent reads the game data that Init stores.
 */
using System;
using UnityEngine;
using CasualPoker.Model.Events;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Capsules;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Res;
using CasualPoker.Model;

namespace CasualPoker.View.Capsules
{
    public class CapsuleTimeSlot : MonoBehaviour
    {
		[SerializeField]
		protected UILabel _timeLabel;
		[SerializeField]
		protected GameObject _readyView;
		[SerializeField]
		protected GameObject _timeView;
		[SerializeField]
		protected GameObject _emptyView;
		[SerializeField]
		protected ResourceComponent _rewardView;

		private IGameDataController _gameData;
		private CapsuleType _capsuleType;

		#region  public API interface
		public CapsuleTimeEvent timeEvent { get; private set; }
		public event Action<CapsuleTimeSlot> OnClickEvent;
		#endregion 

		#region Top level logic
		public void Init(IGameDataController dataController)
		{
			_gameData = dataController;
			UpdateAll();
		}

		public void SetEvent(CapsuleTimeEvent te)
		{
			timeEvent = te;
			if (timeEvent != null)
			{
				_capsuleType = _gameData.GetCapsuleById(timeEvent.capsuleTypeId);
				_rewardView.ShowMoney(MoneyData.Soft(_capsuleType.moneySoftMin), true);
			} 
			else
			{
				_capsuleType = null;
			}
			UpdateAll();
		}

		public void UpdateAll()
		{
			var showEvent = IsNeedToShowEvent();
			// A shown event counts as ready once its time mark is no longer active; only the
			// countdown state writes the label.
			var ready = showEvent && !timeEvent.timeMark.isActive;
			_emptyView.SetActive(!showEvent);
			_readyView.SetActive(showEvent && ready);
			_timeView.SetActive(showEvent && !ready);
			if (showEvent && !ready)
			{
				_timeLabel.text = LocalizationHelper.GetFormatTime(timeEvent.timeMark.GetTimeToFinishAsInt(), true, 2);
			}
		}
		#endregion 

		#region Event callbacks
		private void OnClick()
		{
			OnClickEvent.Fire(this);
		}
		#endregion 

		#region Private Logic
		private bool IsNeedToShowEvent()
		{
			// An event is shown only while its remaining seconds are below the capsule type's
			// unlock time; e.g. with an unlock time of 3600, an event 4000 s away leaves the slot
			// empty.
			if (timeEvent != null)
			{
				return timeEvent.timeMark.GetTimeToFinishAsInt() < _capsuleType.unlockTime;
			}
			return false;
		}		
		#endregion 

    }
}
