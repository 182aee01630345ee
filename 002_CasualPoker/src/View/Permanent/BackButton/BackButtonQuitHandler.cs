/*
 * Last handler in the back-button chain: it asks the player to confirm exiting through a yes/no
 * window and quits the application on yes.
 */
using CasualPoker.View.Windows;

namespace View.Permanent.BackButton
{
	public class BackButtonQuitHandler : IBackButtonHandler
	{
		public EBackButtonResult Handle()
		{
			// Always reports Handled, so the Escape press is consumed even if the player declines.
			PokerWinUtils.OpenYesNoWindow(Locale.GetText("ET_CONFIRM_EXIT"), YesCallback, null);
			return EBackButtonResult.Handled;
		}

		private static void YesCallback()
		{
			UnityEngine.Debug.Log("BackButtonQuitHandler.Quit()");
			UnityEngine.Application.Quit();
		}
	}
}
