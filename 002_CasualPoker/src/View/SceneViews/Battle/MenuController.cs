/*
 * Opens a give-up confirmation modal from either the battle menu button or the device back button.
 * The constructor hooks OnMenuClick to both sources, registering the back handler with
 * BackButtonController. Dispose removes both hooks. The modal's "No" button has no action, and its
 * "Yes" button runs the exit callback given at construction.
 */
using CasualPoker.View.SceneViews.Battle.Buttons;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;
using System;
using View.Permanent.BackButton;

namespace CasualPoker.View.SceneViews.Battle
{
	public class MenuController : IDisposable
	{
		private UserActionButtons _actionButtons;

		private Action _exitCallback;

		private SimpleBackButtonHandler _backButtonHandler;

		private BackButtonController _backButtonController;

		public MenuController(BackButtonController bbc, UserActionButtons actionButtons, Action exitCallback)
		{
			_actionButtons = actionButtons;
			_actionButtons.AddMenuButtonDelegate(OnMenuClick);
			_exitCallback = exitCallback;
			_backButtonHandler = new SimpleBackButtonHandler();
			_backButtonHandler.HandleEvent += BackButtonHandlerOnHandleEvent;
			_backButtonController = bbc;
			_backButtonController.AddCustomSceneHandler(_backButtonHandler);
		}

		private void BackButtonHandlerOnHandleEvent()
		{
			OnMenuClick();
		}

		/// <summary>
		/// The back-button handler is unregistered and unsubscribed only while the controller
		/// reference is set. That reference is cleared here.
		/// </summary>
		public void Dispose()
		{
			if (_actionButtons != null)
			{
				_actionButtons.RemoveMenuButtonDelegate(OnMenuClick);
			}
			_exitCallback = null;
			if (_backButtonController != null)
			{
				_backButtonController.RemoveCustomSceneHandler(_backButtonHandler);
				_backButtonController = null;
				_backButtonHandler.HandleEvent -= BackButtonHandlerOnHandleEvent;
				_backButtonHandler = null;
			}
		}

		private void OnMenuClick()
		{
			ModalData modalData = new ModalData(Locale.GetText("ET_MODAL_GIVEUP"), Locale.GetText("ET_MODAL_PAUSE_TITLE"));
			modalData.AddButton(new ModalData.ButtonData(null, Locale.GetText("ET_NO"), ModalData.ButtonData.EButType.Confirm));
			// Holds the exit callback, so Dispose nulling _exitCallback does not affect a modal
			// that is already open.
			modalData.AddButton(new ModalData.ButtonData(_exitCallback, Locale.GetText("ET_YES"), ModalData.ButtonData.EButType.Discard));
			PokerWinUtils.OpenInfoModalWindow(modalData);
		}
	}
}
