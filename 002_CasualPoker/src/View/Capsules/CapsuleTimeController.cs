/*
 * Holds capsule timer events received through the base listener, sorted by remaining time, and
 * feeds them to an optional free-capsule notification emitter. The constructor creates and
 * registers that emitter when an emitter holder is given, and OnUnregistered removes it again.
 * OpenCapsule sends a ready command for the event to the dispatcher and then calls
 * PredictionEventRemove for it.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Events;
using CasualPoker.Dto.Request.Events;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.NotificationEvent;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.View.Notifications;

namespace CasualPoker.View.Capsules
{
	public class CapsuleTimeController : BaseEventListener<CapsuleTimeEvent>
	{
		[CanBeNull]
		private readonly FreeCapsuleNotificationEmitter _notificationEmitter;
		[CanBeNull]
		private readonly NotifEmittersHolder _emittersHolder;

		#region Constructor
		/// <summary>
		/// The holder may be null; then no emitter is created and every notification step below is
		/// skipped.
		/// </summary>
		public CapsuleTimeController (NotifEmittersHolder neh, ICommandDispatcher dispatcher)
			: base(dispatcher)
		{
			_emittersHolder = neh;
			if (_emittersHolder != null)
			{
				_notificationEmitter = new FreeCapsuleNotificationEmitter();
				_emittersHolder.AddAndRegisterEmitter(_notificationEmitter);
			}
		}

		public override EEventType eventType { get { return EEventType.CapsuleTime; } }
		#endregion 

		#region API
		public IList<CapsuleTimeEvent> allEvents { get { return _allEvents; } }

		public void OpenCapsule (CapsuleTimeEvent ce)
		{
			EventRequestDto response = new EventRequestDto(CommandType.EServerCommand.CapsuleOpenReady, ce.eventId);
			_dispatcher.SendCommand(response);
			PredictionEventRemove(ce);
		}

		public override void OnUnregistered ()
		{
			base.OnUnregistered();
			if (_emittersHolder != null)
			{
				_emittersHolder.RemoveAndUnregisterEmitter(_notificationEmitter);
			}
		}
		#endregion 

		protected override void HandleNewEvents ()
		{
			_allEvents.Sort(SortEvents);
			if (_notificationEmitter != null)
			{
				_notificationEmitter.SetData(_allEvents);
			}
		}

		/// <summary>
		/// Orders events by whole seconds left, ascending. Ties fall back to eventId so equal
		/// timers keep a fixed order; e.g. two events with 30 s left and ids 7 and 4 sort as 4,
		/// then 7.
		/// </summary>
		private static int SortEvents (CapsuleTimeEvent one, CapsuleTimeEvent two)
		{
			int result = one.timeMark.GetTimeToFinishAsInt().CompareTo(two.timeMark.GetTimeToFinishAsInt());
			if (result == 0)
			{
				result = one.eventId.CompareTo(two.eventId);
			}
			return result;
		}
	}
}
