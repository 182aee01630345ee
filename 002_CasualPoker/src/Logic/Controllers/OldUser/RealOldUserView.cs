/*
 * Shows a modal window with the localized old-user title and message, and reports the greeting
 * complete only when the player presses its OK button.
 */
using System;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;

namespace CasualPoker.Logic.Controllers.OldUser
{
    public class RealOldUserView : IOldUserView
    {
        public event Action GreetingComplete;

        public void ShowGreeting()
        {
            ModalData modalData = new ModalData(
                    Locale.GetText("ET_OLD_USER_MESSAGE"),
                    Locale.GetText("ET_OLD_USER_TITLE"));

            modalData.AddButton(new ModalData.ButtonData(OnClickOk, Locale.GetText("ET_OK"), ModalData.ButtonData.EButType.Confirm));

            // GreetingComplete is not fired here; the flow waiting for it stays paused until
            // OnClickOk runs.
            PokerWinUtils.OpenInfoModalWindow(modalData);
        }

        void OnClickOk()
        {
            GreetingComplete.Fire();
        }
    }
}
