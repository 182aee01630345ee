/*
 * The rate-us prompt window, with three buttons mapped to rate, late and cancel. The info received
 * on show is kept until the state is cleared. Each button reports its result through that info's
 * OnShowResult and then closes the window. The back button cannot close it, so the player must
 * press one of the three buttons.
 */
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.Model;
using CasualPoker.Model.Events;
using UnityEngine;

namespace CasualPoker.View.Windows.RateUs
{
	public class RateUsWindow : PokerBaseWindow
	{
		RateUsInfo _info;
		
		public override bool canBeClosedWithBackButton { get { return false; }}
		protected override EWindowType pokerWindowType { get { return  EWindowType.RateUs; }}

		//------------------------------------------------------------------------
		protected override void onShow(BaseWindowInfo info)
		{
			_info = info as RateUsInfo;
		}

		//------------------------------------------------------------------------
		protected override void OnClearState()
		{
			base.OnClearState();
			_info = null;
		}

		//------------------------------------------------------------------------
		public void OnClickRate()
		{
			CallShowResult( ERateUsResult.rate );
		}
		
		//------------------------------------------------------------------------
		public void OnClickLater()
		{
			CallShowResult( ERateUsResult.late );
		}
		
		//------------------------------------------------------------------------
		public void OnClickClose()
		{
			CallShowResult( ERateUsResult.cancel );
		}

		//------------------------------------------------------------------------
		void CallShowResult(ERateUsResult rr)
		{
			// If the window was shown without a RateUsInfo, a click still closes it but reports
			// nothing.
			if(_info != null) {
				_info.CallShowResult( rr );
			}
			
			Close();
		}
		
	}
	
	
}
