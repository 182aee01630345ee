/*
 * Waits for one poker action from the user actions view and subscribes to all six of its button
 * events while executing. Whichever event fires first sends the matching request, resets the
 * timing controller to idle, locks button clicks and finishes. Clear removes every subscription,
 * so later clicks send nothing. A timeout disables the buttons but does not finish the command.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Timing;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UserActionCommands {
	public class WaitForPokerActionCommand : BaseUserActionCommand, ITimeoutCommand {
		private readonly ITimingController _timingController;

		public WaitForPokerActionCommand(ITimingController tc, RequestSender reqSender, BattleSceneLogic battleSceneLogic) :
				base(reqSender, battleSceneLogic) {
			_timingController = tc;
		}

		/// <summary>
		/// UserTurnCommand calls this when the ability branch completes first, so no poker action
		/// can be clicked in the same turn.
		/// </summary>
		public void LockButtonsClicks() {
			_battleSceneLogic.userActionsView.LockButtonsClicks();
		}

		public void HandleTimeout() {
			_battleSceneLogic.userActionsView.DisableButtons();
		}

		protected override void InternalExecute() {
			SubscribeCallbacks();
		}

		protected override void Clear() {
			UnsubscribeCallbacks();
		}

		#region Callbacks

		/// <summary>
		/// The amount given by the view is not sent for all-in or call; only OnRaise passes its
		/// amount to the server.
		/// </summary>
		private void OnAllIn(int amount) {
			_requestSender.SendAllInAction();
			Finish();
		}

		private void OnCall(int amount) {
			_requestSender.SendCallAction();
			Finish();
		}

		private void OnCheck() {
			_requestSender.SendCheckAction();
			Finish();
		}

		private void OnFold() {
			_requestSender.SendFoldAction();
			Finish();
		}

		private void OnRaise(int amount) {
			_requestSender.SendRaiseAction(amount);
			Finish();
		}

		private void OnFinishTurn() {
			_requestSender.SendFinishTurnAction();
			Finish();
		}

		/// <summary>
		/// Shared tail of every action: the timing controller goes idle and clicks are locked
		/// before OnFinish.
		/// </summary>
		private void Finish() {
			_timingController.ResetToIdleState();
			LockButtonsClicks();
			OnFinish();
		}

		#endregion


		#region Subscribe/Unsubscribe

		private void SubscribeCallbacks() {
			_battleSceneLogic.userActionsView.OnAllIn += OnAllIn;
			_battleSceneLogic.userActionsView.OnCall += OnCall;
			_battleSceneLogic.userActionsView.OnCheck += OnCheck;
			_battleSceneLogic.userActionsView.OnFold += OnFold;
			_battleSceneLogic.userActionsView.OnRaise += OnRaise;
			_battleSceneLogic.userActionsView.OnFinishTurn += OnFinishTurn;
		}

		private void UnsubscribeCallbacks() {
			_battleSceneLogic.userActionsView.OnAllIn -= OnAllIn;
			_battleSceneLogic.userActionsView.OnCall -= OnCall;
			_battleSceneLogic.userActionsView.OnCheck -= OnCheck;
			_battleSceneLogic.userActionsView.OnFold -= OnFold;
			_battleSceneLogic.userActionsView.OnRaise -= OnRaise;
			_battleSceneLogic.userActionsView.OnFinishTurn -= OnFinishTurn;
		}

		#endregion
	}
}
