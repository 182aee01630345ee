/*
 * Shows the user's hand, the rival's hand and the board cards in one instant step. The lists come
 * from the battle controller through CloneList when the command is constructed, not when it
 * executes.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews;
using CasualPoker.View.SceneViews.Battle;

namespace CasualPoker.View.Command.UiCommands {
	public class ShowCardsCommand : InstantBattleCommand {
		List<AdvancedCard> _usersCards;
		List<AdvancedCard> _rivalHand;
		List<AdvancedCard> _boardCards;

		/// <summary>
		/// The cards are read at construction, so the command shows the cards from that moment even
		/// if it runs later.
		/// </summary>
		public ShowCardsCommand(BattleSceneLogic battleSceneLogic, IBattleController battleController) : base(battleSceneLogic) {
			_usersCards = battleController.user.cards.CloneList();
			_rivalHand  = battleController.rival.cards.CloneList();
			_boardCards = battleController.boardCards.CloneList();
		}

		protected override void InstantExecute() {
			_battleSceneLogic.usersHand.ShowCards(_usersCards);
			_battleSceneLogic.rivalsHand.ShowCards(_rivalHand);
			_battleSceneLogic.board.ShowCards(_boardCards);
		}
	}
}
