/*
 * Queue command that finishes once the user has clicked close. A click that arrives before the
 * command executes is remembered, so execution then finishes at once; repeated clicks are ignored.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.SceneViews.MainMenu;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class WaitForCloseClick : BaseCommand
	{
		private bool _clicked;

		protected override void InternalExecute()
		{
			if (_clicked)
			{
				OnFinish();
			}
		}

		public void OnUserCloseClick()
		{
			if (_clicked)
				return;

			_clicked = true;

			if (isExecuting)
			{
				OnFinish();
			}
		}
	}
}
