/*
 * Adds a grid to the simple card selection for choosing a replacement card from the deck. The
 * player selects cards to change, then picks a suit in the grid and steps a rank between Two and
 * Ace. OnStartShowing creates the grid under the view, subscribes to SelectionChanged and hides it
 * before the base shows its hint; FinishShowing destroys it. Each selection change resets the rank
 * to Eight. UpdateButtons shows the grid and rank buttons only while the base selection is ready.
 * Confirm sends the cards to change with a new Card of the chosen suit and rank.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.View.SceneViews.Battle.Buttons;
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class DeckChooseStrategy : SimpleSelectCardsStrategy
    {
        private const string KEY_DECK_CHOOSE_HINT = "ET_DECK_CHOOSE_HINT";

        private readonly DeckChooseGrid _gridPrefab;
        private DeckChooseGrid _deckChooseGrid;
        private DeckChooseInParams _deckParams;
        private ChooseCardsView _view;
        private Card.EValue _curRank;

        public DeckChooseStrategy(DeckChooseGrid deckGridPrefab, BaseInConfirmationParams confirmationParams)
            : base(confirmationParams as BaseSelectCardsInParams, Locale.GetText("ET_DONE"), Locale.GetText("ET_CHANGE"),
                Locale.GetText("ET_SELECT_CARDS_TO_CHANGE"))
        {
            _gridPrefab = deckGridPrefab;
            _deckParams = confirmationParams as DeckChooseInParams;
        }

        public override void OnStartShowing(ChooseCardsView view)
        {
            _view = view;

            // The grid is parented to the view passed in here, so it exists only after
            // OnStartShowing and before FinishShowing; clicks and grid events rely on it.
            _deckChooseGrid = GameObjectUtils.AddChildSimple<DeckChooseGrid>(_view.transform, _gridPrefab);
            _deckChooseGrid.SelectionChanged += OnSelectionChanged;
            _deckChooseGrid.SetDeck(_deckParams.deck);

            _deckChooseGrid.HideInstant();

            base.OnStartShowing(view);
        }

        public override void FinishShowing(ChooseCardsView view)
        {
            UnityEngine.Object.Destroy(_deckChooseGrid.gameObject);

            base.FinishShowing(view);
        }

        protected override void UpdateButtonsView(ChooseCardsView view)
        {
            // Replaces the base button logic: each card toggle resets the rank to Eight and pushes
            // it to the grid before the buttons are rebuilt.
            _curRank = Card.EValue.Eight;
            _deckChooseGrid.SetRank(_curRank);
            UpdateButtons();
        }

        protected override void OnConfirmClick()
        {
            var cardToChange = BuildConfirmCards();
            var resultCard = new Card(_deckChooseGrid.selectedSuit, _curRank);

            var result = new DeckChooseOutParams(_confirmationParams.type, resultCard, cardToChange);

            SendConfirmation(result);
        }

        private void UpdateButtons()
        {
            if (isSelectionReady)
            {
                _deckChooseGrid.Show();
                // While no suit is selected confirm is replaced by the hint.
                if (_deckChooseGrid.selectedSuit != Card.ESuit.None)
                {
                    _view.actionButtons.ShowTwoSelectionButtonsWithConfirmButton("-1", OnMinusClick,
                        "+1",
                        OnPlusClick, _confirmButtonLabel, OnConfirmClick);
                }
                else
                {
                    _view.actionButtons.ShowTwoSelectionButtonsWithDesc("-1", OnMinusClick,
                        "+1",
                        OnPlusClick, Locale.GetText(KEY_DECK_CHOOSE_HINT));
                }

                // Rank stepping is bounded by disabling +1 at Ace and -1 at Two; OnPlusClick and
                // OnMinusClick log an error if called at those bounds.
                if (_curRank == Card.EValue.Ace)
                {
                    _view.actionButtons.DisableRightButton();
                }
                else if (_curRank == Card.EValue.Two)
                {
                    _view.actionButtons.DisableLeftButton();
                }
            }
            else
            {
                _deckChooseGrid.Hide();
                _view.actionButtons.ShowBasicHint(hintLabel);
            }
        }

        /// <summary>
        /// A suit pick in the grid decides whether confirm or the deck hint is shown, so only the
        /// buttons are rebuilt and the rank is kept.
        /// </summary>
        private void OnSelectionChanged()
        {
            UpdateButtons();
        }

        private void OnPlusClick()
        {
            if (_curRank == Card.EValue.Ace)
            {
                UnityEngine.Debug.LogError("[RankChooseSrategy] already 'A'");
            }

            // Steps by casting to int and adding one, so Eight becomes the Card.EValue member
            // whose integer value is one higher.
            _curRank = (Card.EValue) (((int) _curRank + 1));
            _deckChooseGrid.SetRank(_curRank);
            UpdateButtons();
        }

        private void OnMinusClick()
        {
            if (_curRank == Card.EValue.Two)
            {
                UnityEngine.Debug.LogError("[RankChooseSrategy] already '2'");
            }

            _curRank = (Card.EValue) (((int) _curRank - 1));
            _deckChooseGrid.SetRank(_curRank);
            UpdateButtons();
        }
    }
}
