/*
 * Drives the user's confirmation step for an ability and locks the history controller while it
 * runs. When the incoming params are valid it shows the cards to choose; otherwise it sends a skip
 * request and finishes at once. On confirmation it queues a wait for the next server response and
 * a command that hides the confirmation view, then sends the confirmation and finishes. Clear
 * unlocks history again, and termination resets the confirmation view.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.View.Command.UiCommands;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UserActionCommands {
	public class AbilityConfirmationCommand : BaseUserActionCommand {
		private readonly AbilityData _abilityData;
		private readonly IBattleController _battleController;
		private readonly BaseInConfirmationParams _confirmationParams;

		public AbilityConfirmationCommand(AbilityData abilityData, BaseInConfirmationParams confirmationParams,
			BattleSceneLogic battleSceneLogic, IBattleController bc, RequestSender reqSender) : base(reqSender, battleSceneLogic) {
			_abilityData = abilityData;
			_confirmationParams = confirmationParams;
			_battleController = bc;
		}

		protected override void InternalExecute() {
			// Stays locked until Clear releases it, so history cannot change while the choice is
			// on screen.
			_battleSceneLogic.historyController.locked = true;
			if (_confirmationParams.isValid) {
				_battleSceneLogic.abilitiesConfirmationView.ShowCardsToChoose(_abilityData, _confirmationParams, OnConfirm);
			} else {
				OnSkipConfirm();
			}
		}

		protected override void Clear() {
			base.Clear();
			_battleSceneLogic.historyController.locked = false;
		}

		protected override void TerminationHandler() {
			_battleSceneLogic.abilitiesConfirmationView.Reset();
		}

		private void OnSkipConfirm() {
			_requestSender.SendAbilityConfirmationSkip();
			OnFinish();
		}

		private void OnConfirm(AbilityData abilityData, BaseOutConfirmationParams confirmationParams) {
			// Both UI commands are queued before the request is sent; WaitForNewResponsesCommand
			// subscribes in its constructor, so it is already listening when the response to this
			// confirmation arrives.
			_battleSceneLogic.AddUICommand(new WaitForNewResponsesCommand(_battleController));
			_battleSceneLogic.AddUICommand(new HideConfirmationViewCommand(_battleSceneLogic));

			_requestSender.SendAbilityConfirmation(abilityData, confirmationParams);

			OnFinish();
		}
	}
}
