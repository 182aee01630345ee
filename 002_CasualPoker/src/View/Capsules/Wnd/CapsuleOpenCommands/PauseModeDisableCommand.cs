/*
 * Queue command that takes the commands queue controller out of paused mode through ResetPauseMode
 * and then finishes right away.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class PauseModeDisableCommand : BaseCommand
	{
		readonly CommandsQueueController _controller;

		public PauseModeDisableCommand(CommandsQueueController controller)
		{
			_controller = controller;
		}		

		protected override void InternalExecute()
		{
			_controller.ResetPauseMode();
			OnFinish();
		}
	}
}
