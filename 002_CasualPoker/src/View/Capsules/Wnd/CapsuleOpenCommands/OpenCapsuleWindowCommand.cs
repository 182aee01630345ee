/*
 * Queue command that fires the window's Inner trigger and finishes when the window raises
 * OnOpenAnimationFinished.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
    public class OpenCapsuleWindowCommand : BaseCommand
	{
		private const string OPEN_WINDOW_TRIGGER = "Inner";

        readonly Animator _animator;
        readonly CapsuleBonusWindow _window;

        public OpenCapsuleWindowCommand(Animator animator, CapsuleBonusWindow window)
        {
            _window = window;
            _animator = animator;
            // Subscribing in the constructor means a finish event raised before this command
            // executes already reaches OnFinish.
            _window.OnOpenAnimationFinished += this.OnFinish;            
        }

        protected override void Clear()
        {
            // Resetting the trigger keeps an unconsumed Inner trigger from replaying the opening
            // later.
            _animator.ResetTrigger(OPEN_WINDOW_TRIGGER);
            _window.OnOpenAnimationFinished -= this.OnFinish;
        }

		protected override void InternalExecute()
		{
            DebugUtils.Log("Inner animation");
            _animator.SetTrigger(OPEN_WINDOW_TRIGGER);
        }
	}
}
