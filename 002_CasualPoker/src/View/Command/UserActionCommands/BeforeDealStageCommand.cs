/*
 * Handles the stage before the deal by showing a ready button and listening for ability selection
 * and for the controller's ready-state changes. Pressing ready or picking an ability resets timing
 * to idle and shows the waiting hint. It then disables abilities with the chosen one removed,
 * sends the apply request with the ability id or null, and finishes. A ready-state report for the
 * user shows the hint and finishes without sending anything. A timeout only disables abilities and
 * shows the hint.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UserActionCommands {
	public class BeforeDealStageCommand : BaseUserActionCommand, ITimeoutCommand {
		private const string READY_BUTTON_LABEL = "ET_READY";

		private readonly Action<string> _sendApplyAbility;
		private readonly IBattleController _battleController;

		public BeforeDealStageCommand(RequestSender reqSender, IBattleController bc, BattleSceneLogic battleSceneLogic)
				: base(reqSender, battleSceneLogic) {
			// The method group is captured once; WaitForCommandTermination calls it with null for
			// the ready button and with the selected ability's id otherwise.
			_sendApplyAbility = reqSender.SendApplyAbilityAction;
			_battleController = bc;
		}


		#region ITimeoutCommand

		/// <summary>
		/// Does not call OnFinish; UserActionCommandsController terminates the command right after
		/// calling HandleTimeout.
		/// </summary>
		public void HandleTimeout() {
			WaitForAbilityActionCommand.DisableAbilities(_battleController, _battleSceneLogic, null);
			ShowWaitingForTheOtherPlayer();
		}

		#endregion


		#region BaseUserActionCommand

		protected override void InternalExecute() {
			_battleSceneLogic.userActionButtons.ShowConfirmButton(Locale.GetText(READY_BUTTON_LABEL), OnReadyButtonClicked, false);

			InitEventsConnections();
		}

		protected override void Clear() {
			ClearEventConnections();
		}

		#endregion


		#region Callbacks

		private void OnReadyButtonClicked() {
			WaitForCommandTermination(null);
		}

		private void OnAbilitySelected(BattleAbility ability) {
			WaitForCommandTermination(ability.ability.id);
		}

		/// <summary>
		/// Only the user's own ready flag is checked; the command finishes without sending a
		/// request.
		/// </summary>
		private void OnPlayersReadyStateChanged(ReadyUsersState state) {
			if (state.isUserReady) {
				ShowWaitingForTheOtherPlayer();
				OnFinish();
			}
		}

		#endregion

		private void InitEventsConnections() {
			_battleSceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected += OnAbilitySelected;
			_battleController.OnPlayersReadyStateChanged += OnPlayersReadyStateChanged;
		}

		private void ClearEventConnections() {
			_battleSceneLogic.abilitiesAnimationContext.playerAbilities.OnAbilitySelected -= OnAbilitySelected;
			_battleController.OnPlayersReadyStateChanged -= OnPlayersReadyStateChanged;
		}

		private void WaitForCommandTermination(string abilityId) {
			_battleController.timingController.ResetToIdleState();
			ShowWaitingForTheOtherPlayer();
			WaitForAbilityActionCommand.DisableAbilities(_battleController, _battleSceneLogic, abilityId);
			_sendApplyAbility(abilityId);
			OnFinish();
		}

		private void ShowWaitingForTheOtherPlayer() {
			_battleSceneLogic.userActionButtons.ShowBasicHint(Locale.GetText("ET_WAITING_FOR_THE_OTHER_PLAYER"), false);
		}
	}
}
