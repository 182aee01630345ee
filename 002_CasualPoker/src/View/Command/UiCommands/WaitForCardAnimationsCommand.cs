/*
 * Waits for the longest remaining card animation delay using a timer, then finishes. With no delay
 * left it finishes immediately.
 */
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;

namespace CasualPoker.View.Command.UiCommands {
	public class WaitForCardAnimationsCommand : BaseUiCommand {

		readonly CardActiveAnimations _activeAnimations;

		public WaitForCardAnimationsCommand(CardActiveAnimations am) {
			_activeAnimations = am;
		}

		protected override void InternalExecute() {
			float time = _activeAnimations.GetMaxDelayForComplete();

			// A delay of zero or less skips the timer and finishes at once.
			if(time > 0)
				Timer.instance.AddDelayCall(OnTimerComplete, time);
			else
				OnFinish();
		}

		protected override void Clear() {
			Timer.instance.Remove(OnTimerComplete);
			base.Clear();
		}

		void OnTimerComplete() {
			OnFinish();
		}
	}
}
