/*
 * Hides the cards held by the given hands controller and finishes straight away, without waiting
 * for any hide animation.
 */
using CasualPoker.View.SceneViews.Battle.Cards;

namespace CasualPoker.View.Command.UiCommands {
	public class HideHandCardsCommand : BaseUiCommand {

		readonly HandsController _cards;

		public HideHandCardsCommand(HandsController cards) {
			_cards = cards;
		}

		protected override void InternalExecute() {
			_cards.HideCards();
			OnFinish();
		}
	}
}
