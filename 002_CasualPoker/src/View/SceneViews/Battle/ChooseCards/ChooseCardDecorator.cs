/*
 * Shows a group of one or more cards that the player can pick as a single unit, with a label and a
 * click collider. ShowCards is the entry point. It records the screen position and cards, then
 * builds card placeholders in the grid, sizes the collider to them, and forces the deselected
 * state. Subclasses change the selected-state visuals through SetChoosenStateInternal, the
 * placeholder building, and the transform the collider measures. Clicks are passed on through
 * OnClickEvent, and ReturnCards releases the placeholders.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class ChooseCardDecorator : MonoBehaviour
    {
        public Transform cardPlaceholderPrefab;
        public BoxCollider clickCollider;
        public UIGrid cardGrid;
        public UILabel chooseLabel;

        /// <summary>
        /// Stays null until CreatePlaceholders builds it. Subclasses that override
        /// CreatePlaceholders without calling the base leave it null.
        /// </summary>
        private List<CardPlaceholder> _cardViews;
        private AdvancedCard[] _cardsToShow;

        /// <summary>
        /// param is this instance
        /// </summary>
        public event Action<ChooseCardDecorator> OnClickEvent;

        public AdvancedCard[] cards
        {
            get
            {
                return _cardsToShow;
            }
        }

        public IList<CardPlaceholder> cardViews
        {
            get
            {
                return _cardViews;
            }
        }

        public ChooseCardsInfo.EScreenPos screenPos
        {
            get;
            private set;
        }

        /// <summary>
        /// screenPos and _cardsToShow are set first because CreatePlaceholders and subclass checks
        /// read them. The label depth is updated after placeholders exist so their count is
        /// included. SetChoosenStateInternal is called directly, bypassing the equality check in
        /// SetChoosenState, so the deselected visuals are applied whatever the label's current
        /// state.
        /// </summary>
        public void ShowCards(CardKeeper keeper, AdvancedCard[] cardsToShow, ChooseCardsInfo.EScreenPos screenPos, string chooseText, int startDepthValue)
        {
            this.screenPos = screenPos;
            chooseLabel.text = chooseText;

            _cardsToShow = cardsToShow;
            CreatePlaceholders(keeper);
            UpdateLabelDepth(startDepthValue);
            SetChoosenStateInternal(false);
            CheckWidgetForCollider(startDepthValue);
        }

        public void DeactivateCollider()
        {
            clickCollider.enabled = false;
        }

        public virtual void ReturnCards()
        {
            // Null when no placeholders were ever created, in which case there is nothing to
            // release.
            if (_cardViews != null)
            {
                foreach (var cv in _cardViews)
                {
                    cv.Deactivate();
                }
                _cardViews.Clear();
            }

        }

        public void SetChoosenState(bool choosen)
        {
            // Skips the call when the requested state already matches, so overrides only run on an
            // actual change.
            if (isChoosen != choosen)
            {
                SetChoosenStateInternal(choosen);
            }
        }

        protected virtual void SetChoosenStateInternal(bool choosen)
        {
            chooseLabel.cachedGameObject.SetActive(choosen);
        }

        protected virtual void CreatePlaceholders(CardKeeper keeper)
        {
            // Creates one grid child per card. The collider is resized right away so it covers the
            // new children.
            var rootsSimpleChilds = cardGrid.AddChildren(cardPlaceholderPrefab, _cardsToShow.Length);
            ResizeCollider();
            var placePlace = ConvertToPlace(screenPos);
            _cardViews = new List<CardPlaceholder>();
            for (var i = 0; i < _cardsToShow.Length; ++i)
            {
                // The placement comes from the screen position and each card's own position. For
                // example, topCardsGrid maps to ECardPlace.Opponent.
                CardPosition pos = new CardPosition(placePlace, _cardsToShow[i].position);
                var card = CreateCardPlaceholder(keeper, rootsSimpleChilds[i], pos);
                card.Activate();
                _cardViews.Add(card);
            }
        }

        [UsedImplicitly]
        private void OnClick()
        {
            OnClickEvent.Fire(this);
        }

        protected void ResizeCollider()
        {
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(GetMainTransform());
            // Only the size is set; the collider's center is left as it is.
            clickCollider.size = bound.size;
        }

        /// <summary>
        /// Subclasses override this when the visible content is not the card grid.
        /// </summary>
        protected virtual Transform GetMainTransform()
        {
            return cardGrid.transform;
        }

        private void UpdateLabelDepth(int startDepthValue)
        {
            // Example: label depth 5 with startDepthValue 10 and 3 placeholders gives 18, which
            // places the label above the cards' depth range.
            var depth = chooseLabel.depth + startDepthValue;

            if (_cardViews != null)
            {
                depth += _cardViews.Count;
            }

            chooseLabel.depth = depth;
        }

        private CardPlaceholder CreateCardPlaceholder(CardKeeper keeper, Transform placeholderTransform, CardPosition pos)
        {
            return CardPlaceholder.CreateDeselected(keeper, placeholderTransform, pos);
        }

        private void CheckWidgetForCollider(int depthValue)
        {
            // Makes sure the collider's object carries a widget with the starting depth, which
            // NGUI can use when ordering overlapping hits.
            UIWidget widget = NGUITools.AddMissingComponent<UIWidget>(clickCollider.gameObject);
            widget.depth = depthValue;
        }

        /// <summary>
        /// Selection state is not stored separately; it is read from whether the choose label is
        /// active.
        /// </summary>
        private bool isChoosen
        {
            get
            {
                return chooseLabel.cachedGameObject.activeSelf;
            }
        }

        private static ECardPlace ConvertToPlace(ChooseCardsInfo.EScreenPos sp)
        {
            switch (sp)
            {
                case ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid:
                    return ECardPlace.User;
                case ChooseCardsInfo.EScreenPos.bottomPairsCardsGrid:
                    return ECardPlace.User;
                case ChooseCardsInfo.EScreenPos.middleCardsGrid:
                    return ECardPlace.Board;
                case ChooseCardsInfo.EScreenPos.topCardsGrid:
                    return ECardPlace.Opponent;
                // deckGrid and any other value fall here and map to ECardPlace.Undefined.
                default:
                    return ECardPlace.Undefined;
            }
        }
    }
}
