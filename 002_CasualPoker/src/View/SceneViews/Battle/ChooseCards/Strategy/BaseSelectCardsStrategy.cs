/*
 * Shared toggle-selection flow for strategies where the player clicks cards on the choose-cards
 * screen. Each decorator click runs three steps in order. First it toggles the card in the
 * subclass's selection through HasDecorator, AddDecorator and RemoveDecorator. Then it refreshes
 * the chosen state of every decorator on every position that shows cards. Last it shows the
 * confirm button or the hint, depending on isSelectionReady. The subclass defines what counts as a
 * selection and what OnConfirmClick sends.
 */
using System.Collections.Generic;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.View.SceneViews.Battle.Buttons;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public abstract class BaseSelectCardsStrategy : BaseConfirmViewCardsStrategy
    {
        protected readonly BaseSelectCardsInParams _confirmationParams;
        protected readonly string _confirmButtonLabel;
        private readonly string _chooseLabel;

        public override string chooseLabel => _chooseLabel;
        protected abstract string hintLabel { get; }
        protected abstract bool isSelectionReady { get; }

        protected BaseSelectCardsStrategy(BaseSelectCardsInParams confirmationParams, string confirmButtonLabel,
            string chooseLabel)
        {
            _chooseLabel = chooseLabel;
            _confirmButtonLabel = confirmButtonLabel;
            this._confirmationParams = confirmationParams;

            // Fills the inherited showCardsInfo from the incoming params, giving the screen its
            // cards per position; UpdateAllActiveDecorators later walks this same map.
            showCardsInfo.FillFrom(confirmationParams.cards);
        }

        public override void OnDecoratorClick(ChooseCardsView view, ChooseCardDecorator decorator)
        {
            CheckClickedCard(decorator);
            // Must follow CheckClickedCard so the decorators show the updated selection, and
            // UpdateButtonsView likewise reads isSelectionReady only after the change.
            UpdateAllActiveDecorators(view);
            UpdateButtonsView(view);
        }

        public override void OnStartShowing(ChooseCardsView view)
        {
            view.actionButtons.ShowBasicHint(hintLabel, true);
        }

        protected abstract void OnConfirmClick();
        protected abstract bool HasDecorator(ChooseCardDecorator decorator);
        protected abstract void RemoveDecorator(ChooseCardDecorator decorator);
        protected abstract void AddDecorator(ChooseCardDecorator decorator);

        protected virtual void UpdateButtonsView(ChooseCardsView view)
        {
            if (isSelectionReady)
            {
                view.actionButtons.ShowConfirmButton(_confirmButtonLabel, OnConfirmClick);
            }
            else
            {
                view.actionButtons.ShowBasicHint(hintLabel);
            }
        }

        private void CheckClickedCard(ChooseCardDecorator clickedCard)
        {
            if (HasDecorator(clickedCard))
            {
                RemoveDecorator(clickedCard);
            }
            else
            {
                AddDecorator(clickedCard);
            }
        }

        private void UpdateAllActiveDecorators(ChooseCardsView view)
        {
            foreach (var cardsList in showCardsInfo.showCards)
            {
                // Positions with a null or empty card list are skipped, so only grids that
                // actually hold cards are asked for their decorators.
                if (cardsList.Value != null && cardsList.Value.Count > 0)
                {
                    UpdateDecorators(view, cardsList.Key);
                }
            }
        }

        private void UpdateDecorators(ChooseCardsView view, ChooseCardsInfo.EScreenPos pos)
        {
            IList<ChooseCardDecorator> decorators = view.GetCardsForPos(pos);
            foreach (var cardDecorator in decorators)
            {
                cardDecorator.SetChoosenState(HasDecorator(cardDecorator));
            }
        }
    }
}
