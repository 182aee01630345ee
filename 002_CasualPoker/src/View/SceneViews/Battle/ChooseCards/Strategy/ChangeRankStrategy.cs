/*
 * Lets the player pick one card and step its rank up or down inside a per-card limit before
 * confirming. Selecting a card stores its ChangeRankLimit from the params. The -1 and +1 buttons
 * call DecreaseRank or IncreaseRank on the decorator and then CheckLimitsAndUpdateActions, which
 * rebuilds the buttons. Confirm sends the original card with the decorator's rankChange. The
 * choose label shows the cap, e.g. "+/- 2 MAX" when maxRankModification is 2.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.View.SceneViews.Battle.Buttons;
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class ChangeRankStrategy : BaseSelectCardsStrategy
    {
        private const string CONFIRM_LABEL = "ET_DONE";
        private const string TUNE_LABEL = "ET_TUNE";
        private const string MINUS_LABEL = "-1";
        private const string PLUS_LABEL = "+1";
        
        private ChooseCardsView _view;
        private ChangeRankCardDecorator _selectedCard;
        private readonly ChangeCardCommonRankInParams _params;
        private ChangeCardCommonRankInParams.ChangeRankLimit _selectedCardRankLimit;

        protected override string hintLabel => Locale.GetText("ET_PICK_A_CARD");
        protected override bool isSelectionReady => _selectedCard != null;

        public ChangeRankStrategy(BaseInConfirmationParams confirmationParams) 
            : base(confirmationParams as BaseSelectCardsInParams, Locale.GetText(CONFIRM_LABEL), $"+/- {(confirmationParams as ChangeCardCommonRankInParams).maxRankModification} MAX")
        {
            _params = _confirmationParams as ChangeCardCommonRankInParams;
        }

        public override void OnStartShowing(ChooseCardsView view)
        {
            _view = view;
            _view.actionButtons.ShowBasicHint(hintLabel, true);
        }

        protected override void OnConfirmClick()
        {
            var result = new ChangeCardCommonRankOutParams(new[] { _selectedCard.originalCard }, new[] {_selectedCard.rankChange});

            SendConfirmation(result);
        }

        protected override bool HasDecorator(ChooseCardDecorator decorator)
        {
            return _selectedCard != null && _selectedCard.originalCard.Equals(decorator.cards[0].card);
        }

        protected override void RemoveDecorator(ChooseCardDecorator decorator)
        {
            _selectedCard = null;
            _view.actionButtons.ShowBasicHint(hintLabel, true);
        }

        protected override void AddDecorator(ChooseCardDecorator decorator)
        {
            _selectedCard = decorator as ChangeRankCardDecorator;
            _selectedCard.SetData(decorator.cards[0].card);
            // The limit is looked up by the selected card's value, so each card can carry its own
            // min and max; CheckLimitsAndUpdateActions compares currentRank against it.
            _selectedCardRankLimit = _params.GetLimitByCard(decorator.cards[0].card);
        }

        protected override void UpdateButtonsView(ChooseCardsView view)
        {
            if (isSelectionReady)
            {
                // These buttons are shown first and then immediately rebuilt by
                // CheckLimitsAndUpdateActions, which picks confirm or the tune description and
                // disables a side at a limit.
                _view.actionButtons.ShowTwoSelectionButtonsWithConfirmButton(MINUS_LABEL, OnMinusHandler, PLUS_LABEL,
                    OnPlusHandler, _confirmButtonLabel, OnConfirmClick);
                CheckLimitsAndUpdateActions();
            }
            else
            {
                view.actionButtons.ShowBasicHint(hintLabel);
            }
        }

        private void CheckLimitsAndUpdateActions()
        {
            if (_selectedCard != null)
            {
                // While currentRank equals the value of the limit's card, confirm is replaced by
                // the tune text. For example, if that card is a Seven and currentRank is still
                // Seven, only -1 and +1 are offered.
                if (_selectedCardRankLimit.card.value == _selectedCard.currentRank)
                {
                    _view.actionButtons.ShowTwoSelectionButtonsWithDesc(MINUS_LABEL, OnMinusHandler, PLUS_LABEL,
                        OnPlusHandler, Locale.GetText(TUNE_LABEL));
                }
                else
                {
                    _view.actionButtons.ShowTwoSelectionButtonsWithConfirmButton(MINUS_LABEL, OnMinusHandler, PLUS_LABEL,
                        OnPlusHandler, _confirmButtonLabel, OnConfirmClick);
                }
                // Only one side is disabled per call: reaching max disables +1, otherwise reaching
                // min disables -1; if max and min are equal, only +1 is disabled.
                if (_selectedCardRankLimit.max == _selectedCard.currentRank)
                {
                    _view.actionButtons.DisableRightButton();
                } else if (_selectedCardRankLimit.min == _selectedCard.currentRank)
                {
                    _view.actionButtons.DisableLeftButton();
                }
            }
        }

        private void OnMinusHandler()
        {
            _selectedCard.DecreaseRank();
            CheckLimitsAndUpdateActions();
        }

        private void OnPlusHandler()
        {
            _selectedCard.IncreaseRank();
            CheckLimitsAndUpdateActions();
        }
    }
}
