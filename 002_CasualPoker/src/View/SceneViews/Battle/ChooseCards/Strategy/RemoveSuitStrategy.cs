/*
 * Lets the player remove one suit from play by tapping card decorators. At most one suit is held
 * in _selectedSuit. AddDecorator takes the suit of the tapped decorator, and RemoveDecorator
 * clears it back to None and shows the hint again. HasDecorator reports a decorator as chosen when
 * its first card has the selected suit. The selection is ready once a suit is set, and confirming
 * sends that suit's description string.
 */
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using static CasualPoker.Model.Battle.Card;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    /// <summary>
    /// представляет логику показа карт для выбора масти и отказа от них(убрать масть из игры)
    /// и затем отправляет информацию мастей(строКовые константы - мастей) для данного подтверждения
    /// </summary>
	public class RemoveSuitStrategy : BaseSelectCardsStrategy
	{
		private const string SELECT_SUIT_LABEL = "ET_REMOVE_SUIT";
		private const string HINT_LABEL = "ET_CHOOSE_SUIT";
		private const string CONFIRM_LABEL = "ET_DONE";		

		private ESuit _selectedSuit;
		private ChooseCardsView _view;
		protected override string hintLabel
		{
			get
			{
				return Locale.GetText(HINT_LABEL);
			}
		}
		protected override bool isSelectionReady
		{
			get
			{
				// None means nothing has been picked yet, so the base treats the selection as not
				// ready.
				return (_selectedSuit != ESuit.None);
			}
		}

		public RemoveSuitStrategy(BaseInConfirmationParams confirmationParams)
			: base(confirmationParams as BaseSelectCardsInParams, Locale.GetText(CONFIRM_LABEL), Locale.GetText(SELECT_SUIT_LABEL))
		{				
		}

		protected override void OnConfirmClick()
		{
			// The suit goes out as its description text, not as the enum value.
			RemoveSuitOutParams p = new RemoveSuitOutParams(_selectedSuit.GetDescription());
			SendConfirmation(p);
		}
		public override void OnStartShowing(ChooseCardsView view)
		{
			_view = view;
			// The view is stored here so that RemoveDecorator can show the hint again later.
			_view.actionButtons.ShowBasicHint(hintLabel);
		}
        protected override bool HasDecorator(ChooseCardDecorator decorator)
        {
            RemoveSuitDecorator removeSuitDecorator = decorator as RemoveSuitDecorator;
            // Only the first card's suit is compared, so a decorator counts as chosen when its
            // cards start with the selected suit.
            return _selectedSuit != ESuit.None && _selectedSuit == removeSuitDecorator.cards[0].card.suit;
        }

        protected override void RemoveDecorator(ChooseCardDecorator decorator)
        {
            _selectedSuit = ESuit.None;
            _view.actionButtons.ShowBasicHint(hintLabel);
        }

        protected override void AddDecorator(ChooseCardDecorator decorator)
        {
            RemoveSuitDecorator removeSuitDecorator = decorator as RemoveSuitDecorator;
            _selectedSuit = removeSuitDecorator.suit;
        }
	}
}
