/*
 * Describes a rate-us window request to the window manager: not urgent and single. It carries
 * OnShowResult, through which the window reports which button the player chose.
 */
using CasualPoker.Model;

namespace CasualPoker.View.Windows.RateUs
{
	public class RateUsInfo : NorleTia.WinSystem.BaseWindowInfo
	{
		public override NorleTia.WinSystem.WindowType windowType {
			get { return PokerWindowType.Get( EWindowType.RateUs ); }
		}

		public override bool isUrgent {
			get { return false; }
		}

		protected override bool isSingle {
			get { return true; }
		}
		
		public event System.Action<ERateUsResult> OnShowResult;

		//------------------------------------------------------------------------
		public void CallShowResult(ERateUsResult rr)
		{
			OnShowResult.Fire( rr );
		}
	}
}
