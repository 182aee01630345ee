/*
 * Queue command that waits for the server response tracked by the capsule bonus info. If the
 * response has already arrived, it finishes at once. Otherwise it shows a wait window and finishes
 * on OnServerResponseReceived. Clear unsubscribes and closes the wait window through the stored
 * closer.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class WaitForEventRequestComplete : BaseCommand
	{
		readonly CapsuleBonusInfo _info;
		Action _closeWaitWindow;

		public WaitForEventRequestComplete(CapsuleBonusInfo info)
		{
			_info = info;
		}

		protected override void InternalExecute()
		{
			if (_info.isServerResponseReceived)
			{
				OnFinish();
			}
			else
			{
				_closeWaitWindow = WaitWindow.Show();
				_info.OnServerResponseReceived += this.OnServerResponseReceived;
			}
		}

		protected override void Clear()
		{
			_info.OnServerResponseReceived -= this.OnServerResponseReceived; 
			if (_closeWaitWindow != null)
			{
				_closeWaitWindow.Invoke();
				_closeWaitWindow = null;
			}
		}

		private void OnServerResponseReceived()
		{
			OnFinish();
		}
	}
}
