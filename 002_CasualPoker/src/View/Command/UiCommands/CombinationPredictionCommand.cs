/*
 * Shows a predicted poker combination through the round-winner popup that the base class supplies.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class CombinationPredictionCommand : BaseRoundWinnerPopupCommand {
		readonly ECombination _combination;

		public CombinationPredictionCommand(BattleSceneLogic sceneLogic, ECombination combination) : base(sceneLogic) {
			_combination = combination;
		}

		/// <summary>
		/// Only the combination value passed in at construction is shown.
		/// </summary>
		protected override void ShowAnimation() {
			_popup.ShowCombination(_combination);
		}
	}
}
