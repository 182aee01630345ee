/*
 * Queue command that asks the window to close through TryClose and reports itself finished
 * immediately, whatever TryClose returns.
 */
using NorleTia.WinSystem;
using CasualPoker.View.Command;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class DirectCloseWindowCommand : BaseCommand
	{
		readonly BaseWindow _window;

		public DirectCloseWindowCommand(BaseWindow window)
		{
			_window = window;
		}

		#region Base class override
		protected override void InternalExecute()
		{
			_window.TryClose();
			OnFinish();
		}
		#endregion
	}
}
