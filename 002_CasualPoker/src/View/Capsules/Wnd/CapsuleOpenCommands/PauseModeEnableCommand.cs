/*
 * Queue command that puts the commands queue controller into paused mode, finishes, and only then
 * calls the supplied callback.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class PauseModeEnableCommand : BaseCommand
	{
		readonly CommandsQueueController _controller;
		readonly Action _finishCallback;

		public PauseModeEnableCommand(CommandsQueueController controller, Action finishCallback)
		{
			_controller = controller;
			_finishCallback = finishCallback;
		}
		

		protected override void InternalExecute()
		{
			_controller.SetPausedMode();
			OnFinish();
			// The callback runs after OnFinish, so it sees this command already finished.
			_finishCallback.Invoke();
		}
	}
}
