/*
 * Queue command that tells the capsule bonus info it is ready to send its event, through
 * CallReadyToSendEvent, and finishes immediately without waiting for any reply.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class SendEventToServerCommand : BaseCommand
	{
		readonly CapsuleBonusInfo _info;

		public SendEventToServerCommand(CapsuleBonusInfo info)
		{
			_info = info;
		}

		protected override void InternalExecute()
		{
			_info.CallReadyToSendEvent();
			OnFinish();
		}
	}
}
