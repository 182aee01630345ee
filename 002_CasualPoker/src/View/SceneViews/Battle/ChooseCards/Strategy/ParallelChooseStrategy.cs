/*
 * Lets the player pick cards at several screen positions at once, each with its own hint, such as
 * a hand card and a board card to swap. Selections are kept per position in a dictionary keyed by
 * the ChooseListInfo positions. The same countMin and countMax from the params apply to every
 * position. Confirm builds a ConfirmationCards from the fixed set of positions, passing null for
 * any position that was not configured.
 */
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class ParallelChooseStrategy : BaseSelectCardsStrategy
    {
        /// <summary>
        /// Pairs a screen position with the localization tag of the hint shown while that position
        /// still needs cards.
        /// </summary>
        public struct ChooseListInfo
        {
            public ChooseCardsInfo.EScreenPos pos;
            public string hintLocTag;

            public ChooseListInfo(ChooseCardsInfo.EScreenPos pos, string hintLocTag)
            {
                this.pos = pos;
                this.hintLocTag = hintLocTag;
            }
        }

        private readonly IDictionary<ChooseCardsInfo.EScreenPos, List<ChooseCardDecorator>> _selectedCards;
        private readonly IDictionary<ChooseCardsInfo.EScreenPos, string> _hints;

        public ParallelChooseStrategy(BaseSelectCardsInParams confParams, ChooseListInfo[] listInfos, string confirmButTag, string chooseTag) : base(confParams, Locale.GetText( confirmButTag), Locale.GetText(chooseTag))
        {
            _selectedCards = new Dictionary<ChooseCardsInfo.EScreenPos, List<ChooseCardDecorator>>();

            _hints = new Dictionary<ChooseCardsInfo.EScreenPos, string>();
            for (int index = 0; index < listInfos.Length; index++)
            {
                // Dictionary.Add throws on a repeated key, so each position may appear only once
                // in listInfos.
                _selectedCards.Add(listInfos[index].pos, new List<ChooseCardDecorator>());
                _hints.Add(listInfos[index].pos, Locale.GetText(listInfos[index].hintLocTag));
            }

            CheckPositionValidity(_selectedCards);
        }

        protected override void OnConfirmClick()
        {
            var bottom = BuildCardsList(ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid);
            // The bottom list comes from the simple hand grid if it is configured, otherwise from
            // the pairs grid; if neither is configured it stays null.
            if (bottom == null)
            {
                bottom = BuildCardsList(ChooseCardsInfo.EScreenPos.bottomPairsCardsGrid);
            }

            var middle = BuildCardsList(ChooseCardsInfo.EScreenPos.middleCardsGrid);
            var opponent = BuildCardsList(ChooseCardsInfo.EScreenPos.topCardsGrid);
            var deck = BuildCardsList(ChooseCardsInfo.EScreenPos.deckGrid);

            var confirmCard = new ConfirmationCards(middle, bottom, opponent, deck);
            var result = new BaseSelectCardsOutParams(_confirmationParams.type, confirmCard);

            SendConfirmation(result);
        }

        protected override bool HasDecorator(ChooseCardDecorator decorator)
        {
            // The indexer throws KeyNotFoundException for a decorator whose screenPos was not
            // configured, so clicks must come only from configured positions.
            return _selectedCards[decorator.screenPos].Contains(decorator);
        }

        protected override void RemoveDecorator(ChooseCardDecorator decorator)
        {
            _selectedCards[decorator.screenPos].Remove(decorator);
        }

        protected override void AddDecorator(ChooseCardDecorator decorator)
        {
            var list = _selectedCards[decorator.screenPos];
            list.Add(decorator);

            // Once a list goes over countMax, its oldest selection is dropped. Example with
            // countMax 1: selecting card A and then card B leaves only B.
            if (list.Count > _confirmationParams.countMax)
            {
                list.RemoveAt(0);
            }
        }

        protected override string hintLabel
        {
            get
            {
                // Returns the hint of the first position, in dictionary enumeration order, whose
                // count is below countMin; it returns an empty string once every position has
                // enough.
                foreach (var pair in _selectedCards)
                {
                    if (IsNeedToChooseMore(pair.Value))
                    {
                        return _hints[pair.Key];
                    }
                }

                return string.Empty;
            }
        }

        protected override bool isSelectionReady
        {
            get
            {
                // Ready only when every position is within countMin..countMax and all positions
                // hold the same count. Example with min 1 and max 2: one hand card with two board
                // cards is not ready, but two with two is.
                int? previousCount = null;
                foreach (var pair in _selectedCards)
                {
                    if (!IsReady(pair.Value))
                    {
                        return false;
                    }

                    if (previousCount.HasValue && previousCount != pair.Value.Count)
                    {
                        return false;
                    }

                    previousCount = pair.Value.Count;
                }

                return true;
            }
        }

        private bool IsNeedToChooseMore(IList<ChooseCardDecorator> list)
        {
            return list.Count < _confirmationParams.countMin;
        }

        private bool IsReady(IList<ChooseCardDecorator> list)
        {
            return list.Count >= _confirmationParams.countMin && list.Count <= _confirmationParams.countMax;
        }

        private List<AdvancedCard> BuildCardsList(ChooseCardsInfo.EScreenPos pos)
        {
            List<ChooseCardDecorator> pairsDecorators;
            if (_selectedCards.TryGetValue(pos, out pairsDecorators))
            {
                List<AdvancedCard> list = new List<AdvancedCard>();
                foreach (var cardDecorator in pairsDecorators)
                {
                    // A decorator may carry several cards, so the result is a flat list of all of
                    // them and can be longer than the number of decorators.
                    list.AddRange(cardDecorator.cards);
                }

                return list;
            }

            return null;
        }

        private static void CheckPositionValidity(IDictionary<ChooseCardsInfo.EScreenPos, List<ChooseCardDecorator>> cards)
        {
            int multipleTypesCount = 0;
            if (cards.ContainsKey(ChooseCardsInfo.EScreenPos.bottomPairsCardsGrid))
            {
                multipleTypesCount++;
            }

            if (cards.ContainsKey(ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid))
            {
                multipleTypesCount++;
            }

        }
    }
}
