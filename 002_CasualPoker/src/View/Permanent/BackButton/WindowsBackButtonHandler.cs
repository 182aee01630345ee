/*
 * Back-button handler that lets the window manager consume Escape first. A false result becomes
 * NotHandled, so the controller moves on to lower-priority handlers.
 */
using NorleTia.WinSystem;
using CasualPoker.View.Windows;

namespace View.Permanent.BackButton
{
	public class WindowsBackButtonHandler : IBackButtonHandler
	{
		public EBackButtonResult Handle()
		{
			var result = Singleton<WinManager>.instance.HandleBackButtonAction();
			return result ? EBackButtonResult.Handled : EBackButtonResult.NotHandled;
		}
	}
}
