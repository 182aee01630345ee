/*
 * Lets the player pick exactly one card whose rank will shift by the fixed amount in the incoming
 * params; the choose label reads "+1" for a positive amount and "-1" otherwise. The selection is a
 * single ChangeRankCardDecorator: clicking another card replaces it, and clicking the selected
 * card clears it. Confirm sends that card's original value with the fixed change value. The view
 * stored in OnStartShowing is used by later hint updates, so OnStartShowing has to run before any
 * click.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.View.SceneViews.Battle.Buttons;
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class ChangeRankRandomStrategy : BaseSelectCardsStrategy
    {
        private const string CONFIRM_LABEL = "ET_DONE";
        private const string MINUS_LABEL = "-1";
        private const string PLUS_LABEL = "+1";

        private ChooseCardsView _view;
        private ChangeRankCardDecorator _selectedCard;
        private readonly ChangeRankRandomlyInParams _params;

        protected override string hintLabel => Locale.GetText("ET_PICK_A_CARD");
        protected override bool isSelectionReady => _selectedCard != null;
        
        /// <summary>
        /// The params must be a ChangeRankRandomlyInParams, because the cast result is dereferenced
        /// for the label inside the base call; a changeRankValueParam of 0 or less gives the "-1"
        /// label.
        /// </summary>
        public ChangeRankRandomStrategy(BaseInConfirmationParams confirmationParams)
            : base(confirmationParams as BaseSelectCardsInParams, Locale.GetText(CONFIRM_LABEL),
                (confirmationParams as ChangeRankRandomlyInParams).changeRankValueParam > 0 ? PLUS_LABEL : MINUS_LABEL)
        {
            _params = _confirmationParams as ChangeRankRandomlyInParams;
        }

        public override void OnStartShowing(ChooseCardsView view)
        {
            _view = view;
            _view.actionButtons.ShowBasicHint(hintLabel, true);
        }

        protected override void OnConfirmClick()
        {
            var result = new ChangeCardCommonRankOutParams(new[] {_selectedCard.originalCard},
                new[] {_params.changeRankValueParam});

            SendConfirmation(result);
        }

        protected override bool HasDecorator(ChooseCardDecorator decorator)
        {
            // Matches by underlying card value, not decorator identity, comparing the stored
            // original card with the clicked decorator's first card.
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
            // The fixed change value is handed to the decorator right after selection; this
            // strategy offers no +/- buttons, so this is the only rank change it makes.
            _selectedCard.SetRankModification(_params.changeRankValueParam);
        }

        protected override void UpdateButtonsView(ChooseCardsView view)
        {
            if (isSelectionReady)
            {
                _view.actionButtons.ShowConfirmButton(_confirmButtonLabel, OnConfirmClick);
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
            }
        }
    }
}
