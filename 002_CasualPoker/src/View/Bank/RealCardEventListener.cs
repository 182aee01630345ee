/*
 * Buying a bank card first puts the matching bonus view controller into its waiting state through
 * AllEventsManager, then dispatches a buy request built from the card. Money cards and capsule
 * cards differ only in which wait is started.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Capsules;
using CasualPoker.View.Bonus;

namespace CasualPoker.View.Bank
{
	public class RealCardEventListener : BankCardEventListener
	{
		private readonly ICommandDispatcher _dispatcher;
		private readonly AllEventsManager _allEventsManager;

		public RealCardEventListener (ICommandDispatcher cd, AllEventsManager abm)
		{
			_dispatcher = cd;
			_allEventsManager = abm;
		}

		void BankCardEventListener.OnBuyMoneyCard (BankCard bc)
		{
			// The wait is started before the request is sent, so an events update that comes back
			// finds the view controller already in its prediction state.
			_allEventsManager.StartBuyingBankMoneyCard ();
			SendBuyRequest (bc);
		}

		void BankCardEventListener.OnBuyCapsuleCard (BankCard bc, CapsuleType ct)
		{
			_allEventsManager.StartOpenCapsule (ct);
			SendBuyRequest (bc);
		}

		private void SendBuyRequest (BankCard bc)
		{
			var dto = CasualPoker.Dto.Request.BankBuyRequestDto.BuyNotRealMoneyCard (bc);
			_dispatcher.SendCommand (dto);
		}
	}
}
