/*
 * Builds a fixed row of two timer slots and keeps them in step with the capsule controller's event
 * list. Init wires the controller callback, creates the slots, fills them once and starts a
 * one-second tick that refreshes every slot's countdown; OnDestroy removes the callback and the
 * tick. Clicking a slot either shows a hint with the capsule's unlock time or asks the controller
 * to open a ready capsule.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Events;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.SceneViews.MainMenu;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Capsules
{
	public class CapsuleTimeSlotController : MonoBehaviour
	{
		#region Constants
	    private const int SLOTS_COUNT = 2; 
		#endregion 

		[SerializeField]
		protected CapsuleTimeSlot _slotPrefab;
		[SerializeField]
		protected UIGrid _grid;
		[SerializeField]
		protected UIWidget _boundsWidget;

		#region  props
		public int height { get { return _boundsWidget.height; } }
		#endregion

		#region  private
		CapsuleTimeController _controller;
		private HintManager _hintManager;
		private IGameDataController _gameData;
		List<CapsuleTimeSlot> _slots;
		#endregion

		#region  public API interface
		/// <summary>
		/// Returns the first slot whose event's time mark is inactive, or null when no slot is
		/// ready.
		/// </summary>
		public CapsuleTimeSlot GetReadySlot()
		{
			foreach (var slot in _slots)
			{
				if (slot.timeEvent != null && !slot.timeEvent.timeMark.isActive)
				{
					return slot;
				}
			}
			return null;
		}

		public void Init(CapsuleTimeController controller, HintManager hm, IGameDataController dataController)
		{
			_controller = controller;
			_controller.OnEventsChanged += this.OnEventsChanged;
			_hintManager = hm;
			_gameData = dataController;
			CreateSlots();
			OnEventsChanged();
			Timer.instance.AddTickTimer(this.OnTick, 1f);
		}
		#endregion

		#region Internal logic
		void CreateSlots()
		{
			_slots = _grid.AddChildren<CapsuleTimeSlot>(_slotPrefab, SLOTS_COUNT);
			foreach (var slot in _slots)
			{
				slot.Init(_gameData);
				slot.OnClickEvent += this.OnSlotClick;
			}
		}
		#endregion
		#region Event callbacks
		private void OnDestroy()
		{
			if (_controller != null)
			{
				_controller.OnEventsChanged -= this.OnEventsChanged;
				_controller = null;
				Timer.instance.Remove(this.OnTick);
			}
		}

		private void OnEventsChanged()
		{
			// Works on copies, so matched events and slots can be removed without touching the
			// controller's list or the slot field.
			var allEvents = new List<CapsuleTimeEvent>(_controller.allEvents);
			var clonedSlots = new List<CapsuleTimeSlot>(_slots);
			//first remove already exist events
			for (var i = clonedSlots.Count - 1; i >= 0; i--)
			{
				if (clonedSlots[i].timeEvent == null) continue;
				// A slot whose event is still in the new list keeps it, so a capsule stays in the
				// same slot across updates. The slot gets the matching entry, and both are taken
				// out of the pools; iterating backwards keeps indices valid while removing.
				int index = allEvents.IndexOf(clonedSlots[i].timeEvent);
				if (index >= 0)
				{
					clonedSlots[i].SetEvent(allEvents[index]);
					allEvents.RemoveAt(index);
					clonedSlots.RemoveAt(i);
				}
			}

			// Free slots take the leftover events by index; e.g. with two free slots and one
			// leftover event, the first gets it and the second gets whatever GetValueSave returns
			// for index 1.
			for (int i = 0; i < clonedSlots.Count; i++)
			{
				var newEvent = allEvents.GetValueSave(i);
					clonedSlots[i].SetEvent(newEvent);
			}
		}

		private void OnSlotClick(CapsuleTimeSlot slot)
		{
			var capsuleEvent = slot.timeEvent;
			if (capsuleEvent == null) return;
			var capsule = _gameData.GetCapsuleById(capsuleEvent.capsuleTypeId);
			// An event still counting down cannot be opened, so the hint shows the capsule type's
			// full unlock time in place of the %TIME% marker.
			if (capsuleEvent.timeMark.isActive)
			{
				var text = Locale.GetText("ET_SOFT_FREE_CAN_BE_COLLECTED");
				var offerTime = LocalizationHelper.GetFormatTime(capsule.unlockTime, true, 2);
				_hintManager.ShowHint(text.Replace("%TIME%", offerTime));
			}
			else
			{
				_controller.OpenCapsule(capsuleEvent);
				TopPanelFlyAnim.SetNextAnimStartPoint(MoneyData.EType.soft,slot.transform);
			}
		}

		void OnTick()
		{
			UpdateAll();
		}

		void UpdateAll()
		{
			for (int i = 0; i < _slots.Count; i++)
			{
				_slots[i].UpdateAll();
			}
		}
		#endregion 
	}
}
