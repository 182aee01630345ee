/*
 * Base for commands that need the battle scene logic, which is given once at construction and can
 * only be read by subclasses.
 */
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public abstract class BattleUiCommand : BaseUiCommand {
		protected BattleSceneLogic _battleSceneLogic { get; private set; }

		protected BattleUiCommand(BattleSceneLogic battleSceneLogic) {
			_battleSceneLogic = battleSceneLogic;
		}
	}
}
