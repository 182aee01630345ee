/*
 * Offers one card per suit for a given rank so the player can pick a suit. SetDeck must be called
 * first. It stores the available cards and, once only, creates one view per entry of
 * Card.ALL_SUITS and the fade animation. SetRank fills the views and enables only the cards found
 * in the deck. A click toggles the selection. The selected view index maps straight to a suit in
 * Card.ALL_SUITS.
 */
using CasualPoker.Model.Battle;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    using Card = Model.Battle.Card;

    public class DeckChooseGrid : MonoBehaviour
    {
        private const float ALPHA_ANIM_TIME = 0.2f;

        [SerializeField]
        protected ChooseSimpleCardView _cardPrefab;
        [SerializeField]
        protected UIGrid _cardsGrid;
        [SerializeField]
        protected UIWidget _alphaWidget;

        private List<ChooseSimpleCardView> _cards;
        private RectAlphaAnimation _alphaAnimation;

        /// <summary>
        /// Membership checks in SetRank depend on Card's equality and hash.
        /// </summary>
        private HashSet<Card> _deck;

        /// <summary>
        /// -1 means no suit is selected. Any other value is an index into both _cards and
        /// Card.ALL_SUITS.
        /// </summary>
        private int _selectedIndex;

        public event Action SelectionChanged;

        public void SetDeck(Card[] deck)
        {
            _deck = new HashSet<Card>(deck);
            CheckInit();
        }

        public void Show()
        {
            // The isActive checks keep repeated Show or Hide calls from restarting the fade.
            if (!_alphaAnimation.isActive)
            {
                _alphaAnimation.Show();
            }
        }

        public void Hide()
        {
            if (_alphaAnimation.isActive)
            {
                _alphaAnimation.Hide();
            }
        }

        public void HideInstant()
        {
            _alphaAnimation.HideInstant();
        }

        public Card.ESuit selectedSuit
        {
            get
            {
                if (_selectedIndex < 0)
                {
                    return Card.ESuit.None;
                }

                return Card.ALL_SUITS[_selectedIndex];
            }
        }

        /// <summary>
        /// Clears the selection, so selectedSuit returns ESuit.None until the next click.
        /// </summary>
        public void SetRank(Card.EValue rank)
        {
            _selectedIndex = -1;
            for (var i = 0; i < Card.ALL_SUITS.Length; ++i)
            {
                var suit = Card.ALL_SUITS[i];
                var c = new Card(suit, rank);
                var v = _cards[i];

                v.SetCard(c);
                v.SetCardEnabled(_deck.Contains(c));
                v.SetSelected(false);
            }
        }

        private void CheckInit()
        {
            // Views and the animation are built only once. Later SetDeck calls just replace the
            // deck.
            if (_cards != null)
            {
                return;
            }

            _cards = _cardsGrid.AddChildren(_cardPrefab, Card.ALL_SUITS.Length);
            for (var i = 0; i < Card.ALL_SUITS.Length; ++i)
            {
                _cards[i].ClickEvent += OnClickEvent;
            }

            _alphaAnimation = new RectAlphaAnimation(_alphaWidget, ALPHA_ANIM_TIME, true);
        }

        private void OnClickEvent(ChooseSimpleCardView view)
        {
            var index = _cards.IndexOf(view);
            // Clicking the selected card deselects it. For example, with index 2 selected,
            // clicking 2 gives -1, and clicking 0 then gives 0.
            if (_selectedIndex == index)
            {
                _selectedIndex = -1;
            }
            else
            {
                _selectedIndex = index;
            }

            for (var i = 0; i < _cards.Count; ++i)
            {
                _cards[i].SetSelected(i == _selectedIndex);
            }

            SelectionChanged.Fire();
        }
    }
}
