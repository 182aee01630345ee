/*
 * Drives the windows for a direct battle challenge between friends. Incoming requests and the
 * player's own waiting window open through a one-window helper. UpdateState maps each start state
 * to closing that window, showing a notice, or both. Clicks in these windows become the
 * OnSendConfim and OnSendCancel events, and RequestGameWithOpponent passes an opponent id out
 * through OnRequestGameWithOpponent.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.FriendBattle;
using CasualPoker.View.Windows.Modal;
using NorleTia.WinSystem;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class DirectStartBattleView : IDirectStartBattleView
	{
		public event Action<int> OnRequestGameWithOpponent;

		public event Action OnSendCancel;

		public event Action OnSendConfim;

		private readonly OneOpenWindowHelper _openWindowHelper;

		/// <summary>
		/// Set when the player cancels their own waiting request, so the Cancel state that follows
		/// shows no cancelled notice. It is reset at the end of every UpdateState call.
		/// </summary>
		private bool _cancelledOwnRequest;

		public DirectStartBattleView()
		{
			_openWindowHelper = new OneOpenWindowHelper();
		}

		public void ShowOpponentRequest(PlayerData opponent)
		{
			ShowRequestWindow(opponent.name);
		}

		public void UpdateState(EDirectGameStartState state, bool isAuthorOpponent)
		{
			switch (state)
			{
			case EDirectGameStartState.Undefined:
				_openWindowHelper.CloseOpenedWindow();
				break;
			case EDirectGameStartState.Wait:
				ShowWaitingWindow();
				break;
			case EDirectGameStartState.Cancel:
				_openWindowHelper.CloseOpenedWindow();
				// The notice appears only when isAuthorOpponent is false and the local player did
				// not just cancel their own request.
				if (!isAuthorOpponent && !_cancelledOwnRequest)
				{
					ShowRequestCanceled();
				}
				// Cancel, Error and Timeout each send a friends status refresh; Undefined, Wait
				// and Confirm do not.
				UIGameEvents.SendNeedToUpdateFriendsStatus();
				break;
			case EDirectGameStartState.Confirm:
				_openWindowHelper.CloseOpenedWindow();
				break;
			case EDirectGameStartState.Error:
				ShowOkMessage(Locale.GetText("ET_FRIEND_CANT_RESPOND_NOW"));
				UIGameEvents.SendNeedToUpdateFriendsStatus();
				break;
			case EDirectGameStartState.Timeout:
				ShowOkMessage(Locale.GetText("ET_TIMEOUT"));
				UIGameEvents.SendNeedToUpdateFriendsStatus();
				break;
			}
			// Cleared after every state, so the flag affects only the state update that comes
			// right after an own cancel.
			_cancelledOwnRequest = false;
		}

		public void RequestGameWithOpponent(int id)
		{
			this.OnRequestGameWithOpponent.Fire(id);
		}

		private void ShowOkMessage(string text)
		{
			ShowWindow(text, ModalData.CreateOkBut(), null);
		}

		private void ShowWindow(string text, ModalData.ButtonData but1, ModalData.ButtonData but2)
		{
			ModalData modalData = new ModalData(text, null);
			if (but1 != null)
			{
				modalData.AddButton(but1);
			}
			if (but2 != null)
			{
				modalData.AddButton(but2);
			}
			// Opened outside the helper, as the cancel notice is, so the Undefined state that ends the
			// challenge right after does not close it.
			_openWindowHelper.CloseOpenedWindow();
			Singleton<WinManager>.instance.ShowWindow(ModalInfo.CreateInfo(modalData));
		}

		private void ShowWaitingWindow()
		{
			// The waiting window's cancel goes through CloseOwnRequest, which marks the cancel as
			// the player's own before sending it.
			WaitForBattleResponseWindowInfo baseWindowInfo = new WaitForBattleResponseWindowInfo(CloseOwnRequest);
			_openWindowHelper.ShowWindow(baseWindowInfo);
		}

		private void ShowRequestWindow(string playerName)
		{
			BattleIncomingRequestWindowInfo baseWindowInfo = new BattleIncomingRequestWindowInfo(playerName, OnClickConfirm, OnClickCancel);
			_openWindowHelper.ShowWindow(baseWindowInfo);
		}

		private void ShowRequestCanceled()
		{
			BattleRequestCancelledWindowInfo baseWindowInfo = new BattleRequestCancelledWindowInfo();
			// Opened through the window manager rather than the helper, in the same way as the OK
			// notices.
			Singleton<WinManager>.instance.ShowWindow(baseWindowInfo);
		}

		private void CloseOwnRequest()
		{
			_cancelledOwnRequest = true;
			OnClickCancel();
		}

		private void OnClickConfirm()
		{
			// Fires the event first and then closes the helper's window; OnClickCancel follows the
			// same order.
			this.OnSendConfim.Fire();
			_openWindowHelper.CloseOpenedWindow();
		}

		private void OnClickCancel()
		{
			this.OnSendCancel.Fire();
			_openWindowHelper.CloseOpenedWindow();
		}
	}
}
