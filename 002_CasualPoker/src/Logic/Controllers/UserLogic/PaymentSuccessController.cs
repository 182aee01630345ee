/*
 * Shows a localized purchase-success modal once per payment-success event id. _showedIds keeps the
 * ids for the controller's lifetime, so repeated passes of HandleNewEvents over the whole event
 * list do not reopen windows.
 */
using System.Collections.Generic;
using CasualPoker.View.Windows;
using CasualPoker.Model.Events;
using CasualPoker.Logic.Controllers.Events;

namespace CasualPoker.Logic.Controllers.UserLogic
{
	public class PaymentSuccessController : BaseEventListener<PaymentSuccessEvent>
	{
		const string KEY_MESSAGE = "ET_PURCHASE_WINDOW_SUCCESS";

		private HashSet<int> _showedIds;

		public PaymentSuccessController()
			: base(null)
		{
			_showedIds = new HashSet<int>();
		}

		public override EEventType eventType
		{
			get { return EEventType.PaymentPromoSuccess; }
		}

		protected override void HandleNewEvents()
		{
			for (var i = 0; i < _allEvents.Count; i++)
			{
				TryShowForEvent(_allEvents[i]);
			}
		}

		private void TryShowForEvent(PaymentSuccessEvent e)
		{
			// HashSet.Add returns false for an id that is already present, which skips the window.
			var newWasAdded = _showedIds.Add(e.eventId);
			if (newWasAdded)
			{
				PokerWinUtils.OpenInfoModalWindow(
					Locale.GetText(KEY_MESSAGE));
			}
		}
	}
}
