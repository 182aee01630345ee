/*
 * Queue command that activates the capsule view, plays its show animation with a sound and
 * finishes when the view raises OnShow.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class ShowCapsuleCommand : BaseCommand
	{
		readonly CapsuleRewardWindowView _capsuleView;

		public ShowCapsuleCommand(CapsuleRewardWindowView capsuleView)
		{
			_capsuleView = capsuleView;
		}

		protected override void InternalExecute()
		{
			_capsuleView.gameObject.SetActive(true);
			// The handler is attached before Show is called, and Clear detaches it.
			_capsuleView.OnShow += this.OnFinish;
			_capsuleView.Show();
			CPAudioController.PlayEvent(EEventTag.CapsuleOpenWindow);
		}

		protected override void Clear()
		{
			_capsuleView.OnShow -= this.OnFinish;
		}
	}
}
