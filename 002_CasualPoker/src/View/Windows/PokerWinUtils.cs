/*
 * Gives the rest of the view code short calls into the WinManager singleton by window enum instead
 * of by window type object. Each lookup helper turns an EWindowType into its cached
 * PokerWindowType and forwards the call. The modal helpers build a ModalData with a message and
 * buttons. The info-style helpers then pass it through OpenInfoModalWindow(ModalData), which wraps
 * it in a ModalInfo, asks the manager to show it and returns it to the caller.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.View.Windows.Modal;

namespace CasualPoker.View.Windows
{
	//------------------------------------------------------------------------
	public static class PokerWinUtils
	{
		public static readonly EWindowType[] AUTO_SHOWED_WINDOWS = {
			EWindowType.LeagueFinishing,
			EWindowType.RateUs
		};

		//------------------------------------------------------------------------
		public static bool CloseWindow(EWindowType type)
		{
			return WinManager.instance.CloseWindow( PokerWindowType.Get( type ) );
		}
		
		public static bool IsWindowOpened(EWindowType type)
		{
			return WinManager.instance.IsWindowOpened( PokerWindowType.Get( type ) );
		}
		
		public static BaseWindow GetWindow(EWindowType type)
		{
			return WinManager.instance.GetWindow( PokerWindowType.Get( type ) );
		}
		
		//------------------------------------------------------------------------
		public static ModalInfo OpenConfirmWindow(Action onConfirm)
		{
			var md = new ModalData(Locale.GetText("ET_ARE_YOU_SURE"));
			// No is added before Yes, the same order as OpenYesNoWindow. No gets a null callback,
			// so only Yes runs onConfirm.
			md.AddButton(ModalData.CreateNoBut(null));
			md.AddButton(ModalData.CreateYesBut(onConfirm));
			
			return OpenInfoModalWindow(md);
			
		}
		
		//------------------------------------------------------------------------
		public static ModalInfo OpenInfoModalWindow(string message)
		{
			var md = new ModalData(message);
			md.AddButton(ModalData.CreateOkBut());
			
			return OpenInfoModalWindow(md);
		}
		
		//------------------------------------------------------------------------
		public static ModalInfo OpenYesNoWindow(string message, Action yesCallback, Action noCallback)
		{
			var md = new ModalData(message);
			md.AddButton(ModalData.CreateNoBut(noCallback));
			md.AddButton(ModalData.CreateYesBut(yesCallback));
			
			return OpenInfoModalWindow(md);
		}
		
		//------------------------------------------------------------------------
		public static ModalInfo OpenInfoModalWindow(ModalData md)
		{
			
			// The created info is returned after showing, so the caller keeps a handle to the
			// window it opened.
			var mi = ModalInfo.CreateInfo( md );
			
			WinManager.instance.ShowWindow(mi);
			return mi;
		}
		
		//------------------------------------------------------------------------
		public static ModalInfo OpenErrorModalWindow(ModalData md)
		{
			
			// Same flow as the info variant, but the info is built with CreateError instead of
			// CreateInfo.
			var mi = ModalInfo.CreateError( md );
			
			WinManager.instance.ShowWindow(mi);
			return mi;
		}
	}
	
	
}
