/*
 * Card groups offered for an ability confirmation: board, user, opponent and deck. Null groups
 * become a shared empty array, so the properties below never return null.
 */
using System.Collections.Generic;
using System.Text;

using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Model.Battle.Ability.Confirmation
{
	public class ConfirmationCards
	{
		public readonly IList<AdvancedCard> board;
		public readonly IList<AdvancedCard> user;
		public readonly IList<AdvancedCard> opponent;

		public readonly IList<AdvancedCard> deck;

		public readonly List<AdvancedCard> allCards;


		public ConfirmationCards(IList<AdvancedCard> board, IList<AdvancedCard> user, IList<AdvancedCard> opponent, IList<AdvancedCard> deck)
		{
			this.board = board ?? AdvancedCard.EMPTY_CARD_ARR;
			this.user = user ?? AdvancedCard.EMPTY_CARD_ARR;
			this.opponent = opponent ?? AdvancedCard.EMPTY_CARD_ARR;
			this.deck = deck ?? AdvancedCard.EMPTY_CARD_ARR;

			// allCards is built once, from board, user and opponent in that order. The deck is
			// left out here, just as it is from totalCardsCount and ToString.
			allCards = new List<AdvancedCard>();
			allCards.AddRange(this.board);
			allCards.AddRange(this.user);
			allCards.AddRange(this.opponent);
		}

		public int totalCardsCount
		{
			get { return board.Count + user.Count + opponent.Count; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			ToString(sb);
			return sb.ToString();
		}

		/// <summary>
		/// Appends to the caller's builder so this text can be nested in a larger log line.
		/// </summary>
		public void ToString(StringBuilder sb)
		{
			sb.Append("[ConfirmationCards] board:");
			AdvancedCardParseUtil.PrintCards(sb, board);

			sb.Append(", user:");
			AdvancedCardParseUtil.PrintCards(sb, user);

			sb.Append(", opponent:");
			AdvancedCardParseUtil.PrintCards(sb, opponent);
		}
	}
}
