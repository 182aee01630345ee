using System.Collections.Generic;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;

namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    /// <summary>
    /// Turns an ability's confirmed card choices into the wire shape. Board and player cards are
    /// sent as positions, and deck cards are sent as card names. Player positions are keyed by
    /// player id, and a side is included only when it chose at least one card. For example, user
    /// cards at positions 2 and 4 and no opponent cards give users = {userID: [2, 4]}.
    /// </summary>
    public class BoardOutCards
    {
        /// <summary>
        /// Shared empty instance built with zero ids. It is a single static object that all callers
        /// reuse.
        /// </summary>
        public static readonly BoardOutCards EMPTY_CARDS = new BoardOutCards(0, 0, new ConfirmationCards(null, null, null, null));

        public readonly int[] board;
        public readonly string[] deck;
        public readonly Dictionary<int, int[]> users;


        public BoardOutCards(int userID, int rivalID, ConfirmationCards confirmCards)
        {
            board = CreateCardPosArr(confirmCards.board);
            deck = CreateCardArr(confirmCards.deck);
            users = new Dictionary<int, int[]>();
            // Dictionary.Add throws on a duplicate key, so userID and rivalID must differ whenever
            // both sides have cards.
            if (confirmCards.user.Count > 0)
            {
                users.Add(userID, CreateCardPosArr(confirmCards.user));
            }

            if (confirmCards.opponent.Count > 0)
            {
                users.Add(rivalID, CreateCardPosArr(confirmCards.opponent));
            }
        }

        /// <summary>
        /// Output order matches the input list. An empty list gives an empty array.
        /// </summary>
        private static int[] CreateCardPosArr(IList<AdvancedCard> list)
        {
            int[] result = new int[list.Count];
            for (var i = 0; i < list.Count; i++)
            {
                result[i] = list[i].position;
            }
            return result;
        }

        private static string[] CreateCardArr(IList<AdvancedCard> list)
        {
            string[] result = new string[list.Count];
            for (var i = 0; i < list.Count; i++)
            {
                result[i] = list[i].card.strName;
            }
            return result;
        }
    }
}
