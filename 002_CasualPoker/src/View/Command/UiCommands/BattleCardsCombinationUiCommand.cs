/*
 * Highlights the cards that make up a battle hand combination, or clears the highlight when there
 * is nothing worth showing. The command finishes as soon as the keeper has been told.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;

namespace CasualPoker.View.Command.UiCommands {
	public class BattleCardsCombinationUiCommand : BaseUiCommand {
		CardKeeper                    _keeper;
		BattleCardsCombinationData _data;

		public BattleCardsCombinationUiCommand(CardKeeper keeper, BattleCardsCombinationData data = null) {
			_keeper = keeper;
			_data   = data;
		}

		/// <summary>
		/// A HighCard result is handled like missing data. The keeper then gets an empty position
		/// array, so no cards are marked for the weakest hand.
		/// </summary>
		protected override void InternalExecute() {
			if(_data != null && _data.combination == ECombination.HighCard)
				_data = null;

			_keeper.ShowBattleCombination(_data != null? _data.GetAllCardPositions() : new CardPosition[0]);

			OnFinish();
		}
	}
}
