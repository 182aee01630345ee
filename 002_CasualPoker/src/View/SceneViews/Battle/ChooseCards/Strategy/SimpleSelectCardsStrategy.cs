/*
 * Multi-card selection bounded by the countMin and countMax of the incoming parameters. Picked
 * decorators are kept in a queue in tap order, and when a new pick goes over countMax the oldest
 * one is dropped. The selection is ready while the count stays inside the bounds. Confirming
 * groups the picked cards by screen position into a ConfirmationCards and sends it with the
 * confirmation type. Subclasses reuse BuildConfirmCards with their own outgoing parameters.
 */
using System.Collections.Generic;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    // класс - стратегия, для отображения выбора карт (включая джокер) из колоды - по одной карте на каждый пункт отображения
    public class SimpleSelectCardsStrategy : BaseSelectCardsStrategy
    {
        private readonly string _hintLabel;
        private readonly Queue<ChooseCardDecorator> _selectedDecorators;

        protected override string hintLabel
        {
            get
            {
                return _hintLabel;
            }
        }

        protected override bool isSelectionReady
        {
            get
            {
                // Both bounds are inclusive: with countMin 1 and countMax 3, one to three picks
                // are ready and zero picks are not.
                return (_selectedDecorators.Count <= _confirmationParams.countMax) && (_selectedDecorators.Count >= _confirmationParams.countMin);
            }
        }

        public SimpleSelectCardsStrategy(BaseSelectCardsInParams confirmationParams, string confirmButtonLabel, string chooseLabel, string hintLabel) 
            : base(confirmationParams, confirmButtonLabel, chooseLabel)
        {
            _selectedDecorators = new Queue<ChooseCardDecorator>();
            _hintLabel = hintLabel;
        }

        protected override void OnConfirmClick()
        {
            BaseSelectCardsOutParams p = new BaseSelectCardsOutParams(_confirmationParams.type, BuildConfirmCards());
            SendConfirmation(p);
        }

        protected override bool HasDecorator(ChooseCardDecorator decorator)
        {
            return _selectedDecorators.Contains(decorator);
        }

        protected override void RemoveDecorator(ChooseCardDecorator decorator)
        {
            _selectedDecorators.Remove(decorator);
        }

        protected override void AddDecorator(ChooseCardDecorator decorator)
        {
            _selectedDecorators.Enqueue(decorator);
            // Example with countMax 2: after picks A and B, picking C gives A, B, C, then A is
            // dequeued, leaving B and C.
            if (_selectedDecorators.Count > _confirmationParams.countMax)
            {
                _selectedDecorators.Dequeue();
            }
        }

        protected ConfirmationCards BuildConfirmCards()
        {
            Dictionary<ChooseCardsInfo.EScreenPos, List<Model.Battle.AdvancedCard>> allCards = new Dictionary<ChooseCardsInfo.EScreenPos, List<Model.Battle.AdvancedCard>>();

            foreach (ChooseCardDecorator decorator in _selectedDecorators)
            {
                List<Model.Battle.AdvancedCard> cards;
                // A list is created the first time a screen position appears, so each position
                // gets exactly one list.
                if (!allCards.TryGetValue(decorator.screenPos, out cards))
                {
                    cards = new List<Model.Battle.AdvancedCard>();
                    allCards.Add(decorator.screenPos, cards);
                }
                // A decorator may carry several cards, and all of them are added.
                cards.AddRange(decorator.cards);
            }

            // Only these four positions are passed on; cards from any other screen position are
            // left out.
            return new ConfirmationCards(GetList(allCards, ChooseCardsInfo.EScreenPos.middleCardsGrid),
                                       GetList(allCards, ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid),
                                       GetList(allCards, ChooseCardsInfo.EScreenPos.topCardsGrid),
                                       GetList(allCards, ChooseCardsInfo.EScreenPos.deckGrid));
        }

        private static IList<Model.Battle.AdvancedCard> GetList(Dictionary<ChooseCardsInfo.EScreenPos, List<Model.Battle.AdvancedCard>> allCards, ChooseCardsInfo.EScreenPos pos)
        {
            List<Model.Battle.AdvancedCard> cards;
            // TryGetValue leaves cards null on a miss, so a position with no picks yields null
            // rather than an empty list.
            allCards.TryGetValue(pos, out cards);
            return cards;
        }
    }
}
