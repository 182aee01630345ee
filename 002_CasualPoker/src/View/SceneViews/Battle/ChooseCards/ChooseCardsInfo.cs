/*
 * Groups cards to be offered for choice by the screen area they should appear in, with one list
 * per EScreenPos. Lists are created on first use, and AddCard and AddCards append to them.
 * FillFrom copies a ConfirmationCards set into the matching areas: board goes to middle, opponent
 * to top, user to bottomSimple and deck to deck. Nothing here fills bottomPairsCardsGrid; callers
 * add to it directly. ChooseCardsView activates one grid for every key present.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using System.Collections.Generic;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class ChooseCardsInfo
    {
        public enum EScreenPos
        {
            bottomSimpleCardsGrid,
            bottomPairsCardsGrid,
            middleCardsGrid,
            topCardsGrid,
            deckGrid
        }

        private Dictionary<EScreenPos, List<AdvancedCard>> _cards;

        public ChooseCardsInfo()
        {
            _cards = new Dictionary<EScreenPos, List<AdvancedCard>>();
        }

        public IDictionary<EScreenPos, List<AdvancedCard>> showCards
        {
            get
            {
                return _cards;
            }
        }

        /// <summary>
        /// Appends rather than replaces, so calling FillFrom twice duplicates the cards.
        /// </summary>
        public void FillFrom(ConfirmationCards confirmationCards)
        {
            TryFillList(EScreenPos.middleCardsGrid, confirmationCards.board);
            TryFillList(EScreenPos.topCardsGrid, confirmationCards.opponent);
            TryFillList(EScreenPos.bottomSimpleCardsGrid, confirmationCards.user);
            TryFillList(EScreenPos.deckGrid, confirmationCards.deck);
        }

        public bool HasCards(EScreenPos pos)
        {
            List<AdvancedCard> list;
            showCards.TryGetValue(pos, out list);
            // False both when the position has no entry and when its list is empty.
            return list != null && list.Count > 0;
        }

        public void AddCards(EScreenPos pos, IList<AdvancedCard> cardData)
        {
            List<AdvancedCard> list = GetList(pos);
            list.AddRange(cardData);
        }

        public void AddCard(EScreenPos pos, AdvancedCard card)
        {
            var list = GetList(pos);
            list.Add(card);
        }

        private void TryFillList(EScreenPos pos, IList<AdvancedCard> cardData)
        {
            // Skipping null or empty input keeps empty lists out of the dictionary. This matters
            // because every key present makes ChooseCardsView activate that grid.
            if (cardData != null && cardData.Count > 0)
            {
                AddCards(pos, cardData);
            }
        }

        private List<AdvancedCard> GetList(EScreenPos pos)
        {
            List<AdvancedCard> list;

            if (!showCards.TryGetValue(pos, out list))
            {
                list = new List<AdvancedCard>();
                showCards.Add(pos, list);
            }

            return list;
        }
    }
}
