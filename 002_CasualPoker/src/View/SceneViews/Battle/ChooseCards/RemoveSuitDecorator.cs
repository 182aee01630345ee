/*
 * Presents a whole suit as one choosable item instead of individual cards. CreatePlaceholders is
 * replaced so that no card placeholders are built. It sizes the collider to cardObject and shows
 * the first card's suit on two sprites. Because GetMainTransform returns cardObject, the move-up
 * selection moves that object.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class RemoveSuitDecorator : MoveUpChooseCardDecorator
    {
        public Transform cardObject;
        public UISprite suitIcon;
        public UISprite suitIcon2;

        public Card.ESuit suit
        {
            get;
            private set;
        }

        /// <summary>
        /// No placeholders are created, so the base ReturnCards finds a null list and does nothing.
        /// </summary>
        protected override void CreatePlaceholders(CardKeeper keeper)
        {
            ResizeCollider();
            SetData(cards[0].card.suit);
        }

        protected override Transform GetMainTransform()
        {
            return cardObject;
        }

        private void SetData(Card.ESuit suit)
        {
            this.suit = suit;
            suitIcon.spriteName = ViewConstants.GetSuitSpriteName(suit);
            suitIcon2.spriteName = ViewConstants.GetSuitSpriteName2(suit);
        }
    }
}
