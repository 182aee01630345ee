/*
 * Turns pending rate-us events into UI. When the event controller reports a change and its first
 * event is ready, a RateUs window opens and its result is handled here. A "rate" answer does not
 * consume the event yet. It first opens a Yes/No modal about going to the store: Yes records rate
 * and opens the market page, and No records cancel. Any other answer is recorded at once through
 * the event controller.
 */
using NorleTia;
using NorleTia.Utils;
using NorleTia.WinSystem;
using CasualPoker.Model;
using CasualPoker.Model.Events;
using CasualPoker.View.Windows.Modal;
using UnityEngine;

namespace CasualPoker.View.Windows.RateUs
{
	//------------------------------------------------------------------------
	public class RateUsViewController
	{
		readonly RateUsEventController _eventController;
		const string FALLBACK_URL = "https://www.game-site.example/";

		//------------------------------------------------------------------------
		public RateUsViewController(RateUsEventController ec)
		{
			_eventController = ec;
			_eventController.OnEventsChanged += OnEventsChanged;
		}

		//------------------------------------------------------------------------
		public void Dispose()
		{
		}

		//------------------------------------------------------------------------
		void OnEventsChanged()
		{
			// Only the head event is checked, and each change notification that finds it ready
			// opens a new RateUsInfo with its own subscription.
			var ev = _eventController.TryGetEvent();
			if(ev != null && ev.isReady) {
				var ri = new RateUsInfo();
				ri.OnShowResult += OnShowWindowResult;
				WinManager.instance.ShowWindow( ri );
			}
		}

		//------------------------------------------------------------------------
		void OnShowWindowResult(ERateUsResult rr)
		{
			
			// For rate, the event stays queued until the player answers the market question.
			if(rr == ERateUsResult.rate)
				AskGoToMarketWindow();
			else
				_eventController.ShowWindowResult( rr );
		}
		
		//------------------------------------------------------------------------
		void AskGoToMarketWindow()
		{
			var message = "ET_RATE_US_GO_TO_MARKET_DEF";
			message = "ET_RATE_US_GO_TO_MARKET_ANDROID";
			var md = new ModalData( Locale.GetText( message ) );
			md.AddButton(ModalData.CreateYesBut(OnConfirmGoToMarket));
			md.AddButton(ModalData.CreateNoBut(OnCancelGoToMarket));
			PokerWinUtils.OpenInfoModalWindow( md );
		}

		//------------------------------------------------------------------------
		void OnConfirmGoToMarket()
		{
			// The result is recorded before the store page is opened.
			_eventController.ShowWindowResult( ERateUsResult.rate );
			OpenMarkURL();
		}
		
		//------------------------------------------------------------------------
		void OnCancelGoToMarket()
		{
			_eventController.ShowWindowResult( ERateUsResult.cancel );
		}
		
		//------------------------------------------------------------------------
		static void OpenMarkURL()
		{
			URLUtil.OpenURL( GetMarketURL() );
		}
		
		//------------------------------------------------------------------------
		public static string GetMarketURL()
		{
			// Builds a market: scheme link from the application's bundle identifier.
			return "market://details?id=" + Application.identifier;
		}
	}
}
