/*
 * Shows both hands and the board at showdown and marks the winning combination. ShowCards builds a
 * layout from a prefab and fills its grids with card placeholders bound to a CardKeeper;
 * ShowCombination then blinks the winning cards and fades in the rest. ShowStaticCards instead
 * builds a StaticCardsShower, which draws cards from a pool without animation and marks the
 * combination at once. ResetAll disposes the shower, deactivates the placeholders and destroys the
 * layout.
 */
using System;
using System.Collections.Generic;
using NorleTia.Utils;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using Utils.Ngui;
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.ChooseCards;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
    public class RoundCardsCombinationView : MonoBehaviour
    {
        [SerializeField] protected SelectCardPositions _positionsPrefab;
        [SerializeField] protected Transform _placeholderPrefab;
        [SerializeField] protected ACViewPool _staticCardPool;
        private CardKeeper _keeper;
        private SelectCardPositions _positions;
        /// <summary>
        /// Placeholders created by FillGrid. This is null until the first ShowCards, which
        /// ShowCombination, HideCards and ResetAll depend on.
        /// </summary>
        private List<CardPlaceholder> _activeCards;
        private StaticCardsShower _staticShower;

        /// <summary>
        /// True while placeholders from ShowCards are on screen.
        /// </summary>
        public bool isActive
        {
            get { return _activeCards != null && _activeCards.Count > 0; }
        }

        public void ShowCards(CardKeeper keeper, RoundWinnerData data)
        {
            // The first call only creates the list; later calls first clear whatever the previous
            // call built.
            if (_activeCards == null)
            {
                _activeCards = new List<CardPlaceholder>();
            }
            else
            {
                ResetAll();
            }
            // The keeper is stored before filling because FillGrid hands it to each placeholder.
            _keeper = keeper;
            _positions = GameObjectUtils.AddChildSimple(transform, _positionsPrefab);
            FillGridHelper.Fill(_positions, data, FillGrid);
        }

        public void ShowStaticCards(RoundWinnerData data)
        {
            // Any earlier shower is disposed first, so its pooled views and layout are released
            // before the new one is built.
            HideStaticCards();
            _staticShower = new StaticCardsShower(data, this);
        }

        public void HideStaticCards()
        {
            Snippets.Dispose(ref _staticShower);
        }

        public void ShowCombination(FinishRoundCardInfo info, bool isUser)
        {
            // Cards not in the winning combination fade in while the winning cards blink. An empty
            // combination gives an empty set, so every card fades in.
            var set = CreateCardsHashSet(info.combinationCards);
            foreach (var card in _activeCards)
            {
                if (set.Contains(card.card.card.card))
                {
                    card.card.BlinkWonAnimation(isUser);
                }
                else
                {
                    card.card.FadeIn();
                }
            }
        }

        public void HideCards()
        {
            // Each placeholder is deactivated before the list is emptied, so none is left on
            // screen once dropped from the list.
            foreach (var card in _activeCards)
            {
                card.Deactivate();
            }
            _activeCards.Clear();
        }

        public void ResetAll()
        {
            Snippets.Dispose(ref _staticShower);
            HideCards();
            // The layout can be absent if ShowCards never ran or it was already destroyed.
            if (_positions != null)
            {
                Object.Destroy(_positions.gameObject);
                _positions = null;
            }
        }

        private void FillGrid(UIGrid grid, ECardPlace place, AdvancedCard[] cards)
        {
            // One placeholder transform is added per card and matched to the cards by index.
            List<Transform> placeholders = grid.AddChildren(_placeholderPrefab, cards.Length);
            for (var i = 0; i < cards.Length; i++)
            {
                // The position pairs the table side with the card's own position. Each placeholder
                // is created hidden, then activated and tracked.
                CardPosition pos = new CardPosition(place, cards[i].position);
                var ph = CardPlaceholder.CreateHideInstant(_keeper, placeholders[i], pos);
                ph.Activate();
                _activeCards.Add(ph);
            }
        }

        /// <summary>
        /// Null or empty input gives an empty set, so callers can test membership without extra
        /// checks.
        /// </summary>
        private static HashSet<Card> CreateCardsHashSet(AdvancedCard[] cards)
        {
            if (cards == null || cards.Length == 0)
                return new HashSet<Card>();
            HashSet<Card> hs = new HashSet<Card>();
            for (int i = 0; i < cards.Length; i++)
            {
                hs.Add(cards[i].card);
            }
            return hs;
        }

        /// <summary>
        /// Adds into an existing set. Null or empty input leaves it unchanged, and a card present
        /// in both players' combinations is stored once.
        /// </summary>
        private static void AddCardsToSet(HashSet<Card> hs, AdvancedCard[] cards)
        {
            if (cards == null || cards.Length == 0)
                return;
            for (int i = 0; i < cards.Length; i++)
            {
                hs.Add(cards[i].card);
            }
        }

        /// <summary>
        /// Owns one layout instance and the pooled card views placed in it. Dispose hands every
        /// view back to the pool and destroys the layout.
        /// </summary>
        private class StaticCardsShower : IDisposable
        {
            private RoundCardsCombinationView _owner;
            private SelectCardPositions _positions;
            private List<AdvancedCardView> _views = new List<AdvancedCardView>();

            public StaticCardsShower(RoundWinnerData data, RoundCardsCombinationView owner)
            {
                _owner = owner;
                _positions = GameObjectUtils.AddChildSimple(_owner.transform, _owner._positionsPrefab);
                FillGridHelper.Fill(_positions, data, FillGrid);
                // In a draw, both players' combinations are merged and shown in the user's style.
                // An empty user combination gives an empty set, which the rival's cards are
                // then added to.
                if (data.isDraw)
                {
                    var set = CreateCardsHashSet(data.userCardInfo.combinationCards);
                    AddCardsToSet(set, data.rivalCardInfo.combinationCards);
                    ShowCombination(set, true);
                }
                else
                {
                    // Outside a draw only the winner's combination is marked, in the user style
                    // only when the user won.
                    ShowCombination(data.GetWinnerInfo(), data.isUserWinner);
                }
            }

            public void Dispose()
            {
                foreach (var card in _views)
                {
                    _owner._staticCardPool.ReturnObject(card);
                }
                _views.Clear();
                // Unity's object test, which is false for a destroyed layout as well as for a null
                // one.
                if (_positions)
                {
                    Object.Destroy(_positions.gameObject);
                    _positions = null;
                }
            }

            private void FillGrid(UIGrid grid, ECardPlace place, AdvancedCard[] cards)
            {
                List<Transform> placeholders = grid.AddChildren(_owner._placeholderPrefab, cards.Length);
                for (var i = 0; i < cards.Length; i++)
                {
                    // Each pooled view is switched on, parented to its placeholder and zeroed,
                    // inner transform included, so reuse keeps no old offset. It then gets its
                    // card data without animation.
                    var vw = _owner._staticCardPool.GetObject();
                    vw.gameObject.SetActive(true);
                    vw.transform.parent = placeholders[i];
                    vw.transform.localPosition = Vector2.zero;
                    vw.mainTrans.localPosition = Vector2.zero;
                    vw.LeaveAnimatorBaseLayerOnly();
                    vw.SetDataWithoutAnimation(cards[i]);
                    _views.Add(vw);
                }
            }

            private void ShowCombination(FinishRoundCardInfo info, bool isUser)
            {
                var set = CreateCardsHashSet(info.combinationCards);
                ShowCombination(set, isUser);
            }
            
            /// <summary>
            /// Cards in the set blink as winners, and every other view fades in.
            /// </summary>
            private void ShowCombination(HashSet<Card> combination, bool isUser)
            {
                foreach (var card in _views)
                {
                    if (combination.Contains(card.card.card))
                    {
                        card.BlinkWonAnimation(isUser);
                    }
                    else
                    {
                        card.FadeIn();
                    }
                }
            }
        }
    }
}
