/*
 * Window info for event windows, carrying the event data and game data and relaying three
 * notifications to listeners: event replaced, server response received and window show complete.
 * These windows are always urgent and never single, and their window type is derived from the
 * abstract pokerWindowType.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;

namespace CasualPoker.View.Common.BaseEvents {
	public abstract class BaseEventWindowInfo<TEvent> : BaseWindowInfo
			where TEvent : BaseEvent {
		public readonly IGameDataController gameData;

		public event Action OnEventSet;
		public event Action OnServerResponseReceived;
		public event Action OnWindowShowComplete;

		protected BaseEventWindowInfo(IGameDataController gameData, TEvent e) {
			this.gameData = gameData;
			eventData = e;
		}

		public TEvent eventData { get; private set; }

		public bool isServerResponseReceived { get; private set; }

		public void SetEvent(TEvent infoEvent) {
			eventData = infoEvent;
			OnEventSet.Fire();
		}

		/// <summary>
		/// The flag is never reset, so a listener that subscribes after the notification can still
		/// read it.
		/// </summary>
		public void CallServerResponseReceived() {
			isServerResponseReceived = true;
			OnServerResponseReceived.Fire();
		}

		public void CallWindowShowComplete() {
			OnWindowShowComplete.Fire();
		}

		public override WindowType windowType {
			get {
				return PokerWindowType.Get(pokerWindowType);
			}
		}

		public override bool isUrgent {
			get {
				return true;
			}
		}

		public abstract EWindowType pokerWindowType { get; }

		protected override bool isSingle {
			get { return false; }
		}
	}
}
