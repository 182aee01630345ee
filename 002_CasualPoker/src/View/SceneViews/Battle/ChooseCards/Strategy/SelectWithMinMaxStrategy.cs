/*
 * Card selection whose confirmation comes from a max or min choice instead of a confirm button.
 * The selection logic is inherited. Once the selection is ready, the button area switches to the
 * min/max pair. Either button sends the chosen cards with a flag that says which one was pressed.
 */
using System;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class SelectWithMinMaxStrategy : SimpleSelectCardsStrategy
    {
        private readonly MinMaxButtonHelper _minMaxButtons;

        public SelectWithMinMaxStrategy(BaseSelectCardsInParams confirmationParams, string chooseLabel, string hintLabel) :
            base(confirmationParams, string.Empty, chooseLabel, hintLabel) //пустая строка, потому что подтверждение не возникает само по себе по нажатию кнопки
        {
            // The handlers are subscribed once here; the helper raises these events when its
            // buttons are pressed.
            _minMaxButtons = new MinMaxButtonHelper("ET_WHICH_ONE_DO_YOU_WANNA_CHANGE");
            _minMaxButtons.OnMaxClick += MaxClick;
            _minMaxButtons.OnMinClick += MinClick;
        }

        protected override void UpdateButtonsView(ChooseCardsView view)
        {
            if (isSelectionReady)
            {
                _minMaxButtons.ShowButtons(view.actionButtons);
                return;
            }
            // Until enough cards are picked, the inherited buttons and hint stay on screen.
            base.UpdateButtonsView(view);
        }

        protected override void OnConfirmClick()
        {
            // The confirm button gets an empty label and is replaced by the min/max buttons, so
            // this path is not expected to run.
            throw new NotSupportedException("[SelectWithMinMaxStrategy] must not be called");
        }

        private void MaxClick()
        {
            SendConfirmation(true);
        }

        private void MinClick()
        {
            SendConfirmation(false);
        }

        private void SendConfirmation(bool isMax)
        {
            // isMax is true when it comes from the max button and false when it comes from the min
            // button.
            SelectWithMinMaxOutParams p = new SelectWithMinMaxOutParams(_confirmationParams.type, BuildConfirmCards(), isMax);
            SendConfirmation(p);
        }
    }
}
