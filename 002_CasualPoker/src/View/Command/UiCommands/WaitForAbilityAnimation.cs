/*
 * Waits until the ability animation manager has no active animations. It checks at once and then
 * again after each card moves to history.
 */
using CasualPoker.View.SceneViews.Battle.Abilities;

namespace CasualPoker.View.Command.UiCommands {
	public class WaitForAbilityAnimation : BaseUiCommand {
		readonly BAAnimationManager _animManger;

		public WaitForAbilityAnimation(BAAnimationManager am) {
			_animManger = am;
		}

		protected override void InternalExecute() {
			_animManger.OnMoveToHistoryComplete += OnHistoryComplete;
			// If nothing is animating at the start, this finishes right away.
			CheckReady();
		}

		protected override void Clear() {
			base.Clear();
			_animManger.OnMoveToHistoryComplete -= OnHistoryComplete;
		}

		/// <summary>
		/// The card that arrived is not examined. Only the manager's overall idle state decides
		/// whether the command ends.
		/// </summary>
		void OnHistoryComplete(BattleAbilityCardView v) {
			CheckReady();
		}

		void CheckReady() {
			if(_animManger.isNoActiveAnimations)
				OnFinish();
		}
	}
}
