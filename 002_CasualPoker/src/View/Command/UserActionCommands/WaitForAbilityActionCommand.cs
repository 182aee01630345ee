/*
 * Waits for the player to pick an ability, listening to the selection event only between
 * InternalExecute and Clear. A pick queues an ability animation wait on the UI queue, refreshes
 * the shown abilities with the chosen one disabled, sends the apply request and finishes.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.View.Command.UiCommands;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UserActionCommands {
	public class WaitForAbilityActionCommand : BaseUserActionCommand, ITimeoutCommand {
		private readonly IBattleController _bc;

		public WaitForAbilityActionCommand(IBattleController bc, RequestSender reqSender, BattleSceneLogic battleSceneLogic) :
				base(reqSender, battleSceneLogic) {
			_bc = bc;
		}

		/// <summary>
		/// Passes the controller's available abilities through CloneWithDisabledAbilities with
		/// deletedAbilityId, which is null when no ability was chosen, and pushes the result to the
		/// player abilities view; BeforeDealStageCommand calls this too.
		/// </summary>
		public static void DisableAbilities(IBattleController bc, BattleSceneLogic bsl, string deletedAbilityId) {
			PlayerAbilities availableAbilities = bc.availablePlayerAbilities.CloneWithDisabledAbilities(deletedAbilityId);
			bsl.abilitiesAnimationContext.playerAbilities.SetData(availableAbilities);
		}

		public void DisableAbilities() {
			DisableAbilities(_bc, _battleSceneLogic, null);
		}

		public void HandleTimeout() {
			DisableAbilities();
		}

		protected override void InternalExecute() {
			InitEventsConnections();
		}

		protected override void Clear() {
			ClearEventConnections();
		}

		private void ApplyAbility(BattleAbility acd) {
			// Queued before the request so the UI queue is not empty, and
			// UserActionCommandsController holds back the next user command until the animation
			// wait has run.
			_battleSceneLogic.AddUICommand(new WaitForAbilityAnimation(_battleSceneLogic.abilitiesAnimationContext.animManager));
			DisableAbilities(_bc, _battleSceneLogic, acd.ability.id);
			_requestSender.SendApplyAbilityAction(acd.ability.id);
			OnFinish();
		}

		private void InitEventsConnections() {
			_battleSceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected += ApplyAbility;
		}

		private void ClearEventConnections() {
			_battleSceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected -= ApplyAbility;
		}
	}
}
