/*
 * Instant battle command with an empty InstantExecute, so it changes no view and the base finishes
 * it immediately.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class ShowSixthCardCommand : InstantBattleCommand {

		public ShowSixthCardCommand(BattleSceneLogic battleSceneLogic) : base(battleSceneLogic) {}

		protected override void InstantExecute() {}
	}
}
