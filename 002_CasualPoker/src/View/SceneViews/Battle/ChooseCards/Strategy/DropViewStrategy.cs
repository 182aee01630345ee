/*
 * Base for strategies where the player picks a single card to drop at one screen position supplied
 * by the subclass. The constructor calls the abstract AddCards. A subclass's AddCards therefore
 * runs before that subclass's own constructor body and can rely only on confirmationParams, which
 * is set first. Each click makes the clicked decorator the only chosen one at screenPos and shows
 * the confirm button.
 */
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public abstract class DropViewStrategy : BaseConfirmViewCardsStrategy
    {
        protected ChooseCardDecorator selectedDecorator { get; private set; }
        protected BaseInConfirmationParams confirmationParams { get; private set; }
        private string confirmButtonLabel => Locale.GetText("ET_DONE");

        protected abstract string hintLabel { get; }
        protected abstract ChooseCardsInfo.EScreenPos screenPos { get; }

        public override string chooseLabel => Locale.GetText("ET_DROP");

        protected DropViewStrategy(BaseInConfirmationParams confirmationParams)
        {
            this.confirmationParams = confirmationParams;

            AddCards();
        }

        public override void OnStartShowing(ChooseCardsView view)
        {
            view.actionButtons.ShowBasicHint(hintLabel);
        }

        public override void OnDecoratorClick(ChooseCardsView view, ChooseCardDecorator decorator)
        {
            selectedDecorator = decorator;

            var decorators = view.GetCardsForPos(screenPos);
            foreach (var cardDecorator in decorators)
            {
                cardDecorator.SetChoosenState(selectedDecorator == cardDecorator);
            }

            view.actionButtons.ShowConfirmButton(confirmButtonLabel, OnConfirmClick);
        }

        protected abstract void OnConfirmClick();
        protected abstract void AddCards();
    }
}
