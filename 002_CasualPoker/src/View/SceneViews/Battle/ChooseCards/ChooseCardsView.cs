/*
 * Builds and manages the card-choice overlay for a confirmation strategy. Init must run first. It
 * creates the grid layout and maps each EScreenPos to a grid, with deckGrid sharing the top grid.
 * ShowStrategy clears anything from the previous strategy, hides all grids, and for card
 * strategies creates one decorator per card, or per pair in the pairs grid. Clicks on those
 * decorators are routed back to the current strategy. HideCards and HideAll clear everything, and
 * DeactivateColliders stops further clicks.
 */
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.Buttons;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy;
using JetBrains.Annotations;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class ChooseCardsView : MonoBehaviour
    {
        public SelectCardPositions positionPrefab;
        public int startDepthValue;

        private CardKeeper _cardKeeper;
        private UserActionButtons _actionButtons;
        /// <summary>
        /// Decorators created for each screen position. Lists are emptied on clear but their keys
        /// are kept.
        /// </summary>
        private Dictionary<ChooseCardsInfo.EScreenPos, List<ChooseCardDecorator>> _allCards;
        private BaseConfirmViewStrategy _confirmStategy;

        private Dictionary<ChooseCardsInfo.EScreenPos, UIGrid> _grids;

        [UsedImplicitly]
        public ChooseCardsView()
        {
        }

        public void Init(CardKeeper keeper, UserActionButtons ab)
        {
            _cardKeeper = keeper;

            var pos = transform.AddChildSimple<SelectCardPositions>(positionPrefab);

            _actionButtons = ab;
            _allCards = new Dictionary<ChooseCardsInfo.EScreenPos, List<ChooseCardDecorator>>();
            _grids = new Dictionary<ChooseCardsInfo.EScreenPos, UIGrid>
            {
                {ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid, pos.bottomSimpleCardsGrid},
                {ChooseCardsInfo.EScreenPos.bottomPairsCardsGrid, pos.bottomPairsCardsGrid},
                {ChooseCardsInfo.EScreenPos.middleCardsGrid, pos.middleCardsGrid},
                {ChooseCardsInfo.EScreenPos.topCardsGrid, pos.topCardsGrid},
                {ChooseCardsInfo.EScreenPos.deckGrid, pos.topCardsGrid},
            };
        }

        public Dictionary<ChooseCardsInfo.EScreenPos, UIGrid> grids
        {
            get
            {
                return _grids;
            }
        }

        public UserActionButtons actionButtons
        {
            get
            {
                return _actionButtons;
            }
        }

        public IList<ChooseCardDecorator> GetCardsForPos(ChooseCardsInfo.EScreenPos pos)
        {
            List<ChooseCardDecorator> val;
            _allCards.TryGetValue(pos, out val);
            // Returns null for a position that never received decorators.
            return val;
        }

        public void ShowStrategy(BaseConfirmViewStrategy confirmStategy, ChooseCardDecorator decoratorPrefab)
        {
            // Finishes the previous strategy and destroys its decorators before the new one is
            // stored.
            ClearAll();
            gameObject.SetActive(true);
            _confirmStategy = confirmStategy;

            // Every grid starts hidden. ShowCards then reactivates only the ones that have cards.
            foreach (var grid in _grids)
            {
                grid.Value.gameObject.SetActive(false);
            }

            var cardStrategy = confirmStategy as BaseConfirmViewCardsStrategy;
            if (cardStrategy != null)
            {
                ShowCards(cardStrategy, decoratorPrefab);
            }

            // Runs after the decorators exist, so the strategy can read them through
            // GetCardsForPos.
            _confirmStategy.OnStartShowing(this);
        }

        public void HideAll()
        {
            // Unity's overloaded equality treats a destroyed object as null, so this catches calls
            // made after destruction.
            if (gameObject == null)
            {
                Debug.LogWarning("[ChooseCardsView] game object is already destroyed");
                return;
            }

            _actionButtons.HideAll();
            HideCards();
        }

        public void HideCards()
        {
            ClearAll();
            gameObject.SetActive(false);
        }

        public void DeactivateColliders()
        {
            foreach (var pair in _allCards)
            {
                var list = pair.Value;
                for (var i = 0; i < list.Count; ++i)
                {
                    list[i].DeactivateCollider();
                }
            }
        }

        private void ShowCards(BaseConfirmViewCardsStrategy cardStrategy, ChooseCardDecorator decoratorPrefab)
        {
            var cardsInfo = cardStrategy.showCardsInfo;

            foreach (var showItem in cardsInfo.showCards)
            {
                var grid = _grids[showItem.Key];
                var root = grid.gameObject;

                grid.gameObject.SetActive(true);

                var cardsList = showItem.Value;
                for (var i = 0; i < cardsList.Count; ++i)
                {
                    AdvancedCard[] cards;
                    // Pairs take two consecutive entries per decorator, so this list must have an
                    // even count. With an odd count the second read goes past the end.
                    if (showItem.Key == ChooseCardsInfo.EScreenPos.bottomPairsCardsGrid)
                    {
                        cards = new AdvancedCard[2];
                        cards[0] = cardsList[i];
                        // Advancing i here consumes the pair's second card. With 4 cards the loop
                        // makes two decorators, named "1" and "3", with depths startDepthValue+1
                        // and startDepthValue+3.
                        ++i;
                        cards[1] = cardsList[i];
                    }
                    else
                    {
                        cards = new AdvancedCard[1];
                        cards[0] = cardsList[i];
                    }

                    var decoratorInstance = root.AddChild(decoratorPrefab);
                    decoratorInstance.name = i.ToString();
                    decoratorInstance.ShowCards(_cardKeeper, cards, showItem.Key, cardStrategy.chooseLabel, startDepthValue + i);
                    decoratorInstance.OnClickEvent += OnDecoratorClick;

                    List<ChooseCardDecorator> decoratorsList;
                    if (!_allCards.TryGetValue(showItem.Key, out decoratorsList))
                    {
                        decoratorsList = new List<ChooseCardDecorator>();
                        _allCards.Add(showItem.Key, decoratorsList);
                    }
                    decoratorsList.Add(decoratorInstance);
                }

                // Lays out the grid once, after all of its decorators are added.
                grid.Reposition();
            }
        }

        private void ClearAll()
        {
            ClearStrategy();
            ClearCards();
            ClearGrids();
        }

        private void OnDecoratorClick(ChooseCardDecorator decorator)
        {
            // Only decorators made in ShowCards subscribe to this, and ShowCards only runs for
            // card strategies. The cast therefore matches while that strategy is current.
            var cardStrategy = _confirmStategy as BaseConfirmViewCardsStrategy;

            cardStrategy.OnDecoratorClick(this, decorator);
        }

        private void ClearGrids()
        {
            foreach (var grid in _grids)
            {
                grid.Value.gameObject.ClearChildren();
            }
        }

        private void ClearCards()
        {
            foreach (var pair in _allCards)
            {
                var list = pair.Value;
                for (var i = 0; i < list.Count; ++i)
                {
                    // Unsubscribes before returning cards so that reused decorators do not keep
                    // calling into this view.
                    list[i].OnClickEvent -= OnDecoratorClick;
                    list[i].ReturnCards();
                }
                list.Clear();
            }
        }

        private void ClearStrategy()
        {
            if (_confirmStategy != null)
            {
                // Lets the outgoing strategy clean up while the view and its decorators still
                // exist, since ClearAll clears cards and grids afterwards.
                _confirmStategy.FinishShowing(this);
                _confirmStategy = null;
            }
        }
    }
}
