/*
 * Sends a battle hint out as a UI game event and finishes at once, without waiting for the hint to
 * be displayed.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Base;

namespace CasualPoker.View.Command.UiCommands {
	public class BattleHintCommand : BaseUiCommand {
		readonly BattleHint _hint;
		public BattleHintCommand(BattleHint bh) {
			_hint = bh;
		}

		protected override void InternalExecute() {
			UIGameEvents.SendNeedToShowBattleHint(_hint);
			OnFinish();
		}
		
	}
}
