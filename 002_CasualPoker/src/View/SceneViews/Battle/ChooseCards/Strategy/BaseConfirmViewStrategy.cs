/*
 * Base for choose-cards screen strategies. The view calls OnStartShowing when the screen opens and
 * FinishShowing when it closes, and a subclass calls SendConfirmation to raise OnParamsChosen with
 * the player's finished choice.
 */
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.View.SceneViews.Battle.Buttons;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public abstract class BaseConfirmViewStrategy
    {
        public event System.Action<BaseOutConfirmationParams> OnParamsChosen;

        public abstract void OnStartShowing(ChooseCardsView view);
        public abstract void FinishShowing(ChooseCardsView view);

        protected void SendConfirmation(BaseOutConfirmationParams confirmationParams)
        {
            OnParamsChosen.Fire(confirmationParams);
        }
    }
}
