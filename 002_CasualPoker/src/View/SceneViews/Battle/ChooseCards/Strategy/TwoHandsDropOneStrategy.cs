/*
 * Drop strategy for choosing one of two pairs to discard. It fills the bottom pairs grid with the
 * cards from the incoming TwoHandsDropOneInParams. Confirming sends the cards of the selected
 * decorator.
 */
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
    using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;

	public class TwoHandsDropOneStrategy : DropViewStrategy
    {
        public TwoHandsDropOneStrategy(BaseInConfirmationParams confirmationParams) : base(confirmationParams)
        {
        }

        protected override string hintLabel
        {
            get
            {
                return Locale.GetText("ET_DROP_PAIR");
            }
        }
        protected override ChooseCardsInfo.EScreenPos screenPos
        {
            get
            {
                return ChooseCardsInfo.EScreenPos.bottomPairsCardsGrid;
            }
        }

        protected override void OnConfirmClick()
        {
            TwoHandsDropOneOutParams p = new TwoHandsDropOneOutParams(selectedDecorator.cards);
            SendConfirmation(p);
        }
        protected override void AddCards()
        {            
            // This is a direct cast, so the incoming parameters must be TwoHandsDropOneInParams or
            // an InvalidCastException is thrown.
            showCardsInfo.AddCards(screenPos, ((TwoHandsDropOneInParams)confirmationParams).cards);
        }
    }
}
