/*
 * Shows a decorator's card differently in the deck area. At deckGrid it displays a single CardView
 * of the first card and fades it in through the base alpha animation. At other positions it hides
 * that view and builds placeholders as usual. isDeckCard reads screenPos, which ShowCards sets
 * before calling CreatePlaceholders. The same check picks the fade-out on return and the transform
 * the collider is sized to.
 */
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class DeckCardDecorator : AlphaWidgetDecorator
    {
        [SerializeField]
        protected CardView _cardPrefab;
        [SerializeField]
        protected Transform _cardParent;

        private CardView _card;

        /// <summary>
        /// Created on first access. The non-deck branch therefore also creates it, only to hide it.
        /// </summary>
        private CardView cardView
        {
            get
            {
                if (_card == null)
                {
                    _card = _cardParent.AddChildSimple<CardView>(_cardPrefab);
                }
                return _card;
            }
        }

        protected override void CreatePlaceholders(CardKeeper keeper)
        {
            if (isDeckCard)
            {
                // GetMainTransform returns _cardParent in the deck case, so the collider is sized
                // to the card parent.
                ResizeCollider();
                cardView.SetCardAndUpdate(cards[0].card);
                alphaAnimation.Show();
            }
            else
            {
                cardView.gameObject.SetActive(false);
                base.CreatePlaceholders(keeper);
            }
        }

        public override void ReturnCards()
        {
            if (isDeckCard)
            {
                alphaAnimation.Hide();
            }

            base.ReturnCards();
        }

        protected override Transform GetMainTransform()
        {
            if (isDeckCard)
            {
                return _cardParent;
            }
            return base.GetMainTransform();
        }

        private bool isDeckCard
        {
            get
            {
                return screenPos == ChooseCardsInfo.EScreenPos.deckGrid;
            }
        }
    }
}
