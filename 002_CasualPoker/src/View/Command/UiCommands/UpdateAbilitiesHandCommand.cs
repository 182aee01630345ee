/*
 * Gives new ability data to the player's ability hand view in one instant step.
 */
using CasualPoker.Model.Battle.Ability;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class UpdateAbilitiesHandCommand : InstantBattleCommand {

		PlayerAbilities _abilities;

		public UpdateAbilitiesHandCommand(BattleSceneLogic battleSceneLogic, PlayerAbilities abilities)
			: base(battleSceneLogic) {
			_abilities = abilities;
		}

		protected override void InstantExecute() {
			_battleSceneLogic.abilitiesAnimationContext.playerAbilities.SetData(_abilities);
		}
	}
}
