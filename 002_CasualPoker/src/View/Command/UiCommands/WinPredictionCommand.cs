/*
 * Builds the popup data for a round won by prediction when the command is constructed. Each winner
 * index is wrapped in a RoundWinner, and the data also carries the controller's user and rival.
 * The inherited popup shows this data when the base class asks for the animation.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Showdown;

namespace CasualPoker.View.Command.UiCommands {
	public class WinPredictionCommand : BaseRoundWinnerPopupCommand {
		private readonly BasePopupData _basePopupData;

		public WinPredictionCommand(IBattleController battleController, BattleSceneLogic sceneLogic, int[] winners) : base(sceneLogic) {
			_basePopupData = new BasePopupData {
				data = new FinishRoundData(EWinType.Prediction, MakeRoundWinnerData(winners)),
				userData = battleController.user,
				rivalData = battleController.rival
			};
		}

		protected override void ShowAnimation() {
			_popup.ShowWinPrediction(_basePopupData);
		}

		/// <summary>
		/// Returns an array the same length as winners, one RoundWinner per entry in the same
		/// order; an empty winners array gives an empty result.
		/// </summary>
		private RoundWinner[] MakeRoundWinnerData(int[] winners) {
			var sharedData = new RoundWinner[winners.Length];
			for (var i = 0; i < winners.Length; i++) {
				sharedData[i] = new RoundWinner(winners[i]);
			}
			return sharedData;
		}
	}
}
