/*
 * Base for battle commands whose work happens all at once: subclasses supply only InstantExecute,
 * and the base finishes right after it returns.
 */
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public abstract class InstantBattleCommand : BattleUiCommand {
		protected abstract void InstantExecute();

		protected InstantBattleCommand(BattleSceneLogic battleSceneLogic) : base(battleSceneLogic) {}

		/// <summary>
		/// Whatever InstantExecute leaves running, OnFinish follows immediately, so subclasses must
		/// not depend on asynchronous completion.
		/// </summary>
		protected override void InternalExecute() {
			InstantExecute();
			OnFinish();
		}
	}
}
