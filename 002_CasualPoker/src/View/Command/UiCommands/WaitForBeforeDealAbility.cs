/*
 * Waits out a before-deal ability animation for a fixed time, then turns off the manager's
 * before-deal mode and finishes.
 */
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Battle.Abilities;

namespace CasualPoker.View.Command.UiCommands {
	public class WaitForBeforeDealAbility : BaseUiCommand {
		/// <summary>
		/// Fixed wait in seconds. The command does not listen for the actual end of the animation.
		/// </summary>
		const float BEFORE_DEAL_ABILITY_DELAY = 1.9f;

		readonly BAAnimationManager _animManger;

		public WaitForBeforeDealAbility(BAAnimationManager am) {
			_animManger = am;
		}

		protected override void InternalExecute() {
			// The delay is used only when the manager is in before-deal mode and has active
			// animations. Otherwise the command finishes immediately.
			if(_animManger.isBeforeDeal && !_animManger.isNoActiveAnimations)
				Timer.instance.AddDelayCall(FinishBeforeDeal, BEFORE_DEAL_ABILITY_DELAY);
			else
				FinishBeforeDeal();
		}

		/// <summary>
		/// Before-deal mode is disabled here too, and the pending timer is removed, so before-deal
		/// mode is turned off whether or not the timer fired.
		/// </summary>
		protected override void Clear() {
			_animManger.DisableBeforeDeal();
			base.Clear();
			Timer.instance.Remove(FinishBeforeDeal);
		}

		void FinishBeforeDeal() {
			_animManger.DisableBeforeDeal();
			OnFinish();
		}
	}
}
