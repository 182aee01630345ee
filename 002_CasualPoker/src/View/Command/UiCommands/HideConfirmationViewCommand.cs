/*
 * Hides every entry in the abilities confirmation view in one instant step, then the base finishes
 * the command.
 */
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class HideConfirmationViewCommand : InstantBattleCommand {

		public HideConfirmationViewCommand(BattleSceneLogic battleSceneLogic) : base(battleSceneLogic) {}

		protected override void InstantExecute() {
			_battleSceneLogic.abilitiesConfirmationView.HideAll();
		}
	}
}
