/*
 * Asks the player whether to see the rival's highest or lowest card. The min/max buttons appear as
 * soon as showing starts, and card taps are ignored. Each button sends a confirmation, with true
 * for max and false for min.
 */
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using DG.Tweening;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class ShowMinMaxRivalCardStrategy : BaseConfirmViewCardsStrategy
    {
        private MinMaxButtonHelper _minMaxButtons;//для показывания кнопочек
        public ShowMinMaxRivalCardStrategy(BaseInConfirmationParams confirmationParams)
        {
            // The constructor does not read confirmationParams; it only sets up the button helper
            // and its handlers.
            _minMaxButtons = new MinMaxButtonHelper("ET_WHICH_ONE_DO_YOU_WANNA_SEE");
            _minMaxButtons.OnMaxClick += ShowMaxSelected;
            _minMaxButtons.OnMinClick += ShowMinSelected;
        }

        public override string chooseLabel
        {
            get
            {
                return Locale.GetText("ET_SELECT");
            }
        }

        public override void OnStartShowing(ChooseCardsView view)
        {
            _minMaxButtons.ShowButtons(view.actionButtons);
        }

        /// <summary>
        /// Taps on cards change nothing here; the choice is made only through the two buttons.
        /// </summary>
        public override void OnDecoratorClick(ChooseCardsView view, ChooseCardDecorator decorator)
        {

        }
        private void ShowMaxSelected()
        {
            ShowMinMaxRivalCardOutParams p = new ShowMinMaxRivalCardOutParams(true);
            SendConfirmation(p);
        }

        private void ShowMinSelected()
        {
            ShowMinMaxRivalCardOutParams p = new ShowMinMaxRivalCardOutParams(false);
            SendConfirmation(p);
        }
    }
}
