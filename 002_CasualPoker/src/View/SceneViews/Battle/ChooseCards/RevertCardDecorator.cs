/*
 * Previews a card reversal on selection. When chosen, the placeholders show reverted versions of
 * the cards, built with RevertCardUtils. When deselected or returned, they show the originals
 * again. The reverted set is computed once per instance and cached. ShowCards already triggers the
 * computation through its forced deselect, before any click.
 */
using CasualPoker.Model.Battle;
using UnityEngine;
using CP = CasualPoker.Model.Battle.RevertCardUtils;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class RevertCardDecorator : MoveUpChooseCardDecorator
    {
        private AdvancedCard[] _revertedCards;

        public override void ReturnCards()
        {
            // Restores the original card data before the base releases the placeholders.
            if (cards != null)
            {
                SetCards(cards);
            }

            base.ReturnCards();
        }

        protected override void SetChoosenStateInternal(bool choosen)
        {
            base.SetChoosenStateInternal(choosen);
            CheckCardsSaving();
            SetCards(choosen ? _revertedCards : cards);
        }

        private void CheckCardsSaving()
        {
            // Already computed; the cache lasts for the life of this instance.
            if (_revertedCards != null)
            {
                return;
            }

            _revertedCards = new AdvancedCard[cards.Length];
            for (var i = 0; i < _revertedCards.Length; ++i)
            {
                var card = CP.GetRevertedCard(cards[i].card);
                _revertedCards[i] = new AdvancedCard(card);
            }
        }

        /// <summary>
        /// The parameter hides the cards property. It assumes cardViews holds at least as many
        /// entries as the array.
        /// </summary>
        private void SetCards(AdvancedCard[] cards)
        {
            for (var i = 0; i < cards.Length; ++i)
            {
                cardViews[i].card.SetDataWithoutAnimation(cards[i]);
            }
        }
    }
}
