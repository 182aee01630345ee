/*
 * Wraps a single callback as an instant battle command, so arbitrary code can run at its place in
 * the command queue and finish at once.
 */
using System;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class SingleCallbackInstantBattleCommand : InstantBattleCommand {
		readonly Action _callback;
		public SingleCallbackInstantBattleCommand(BattleSceneLogic battleSceneLogic, Action callback)
			: base(battleSceneLogic) {
			_callback = callback;
		}

		protected override void InstantExecute() {
			_callback.Fire();
		}
	}
}
