/*
 * Bet view for the pot. It adds a pot label shown only while the value is positive.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Money
{
	public class BankView : BetView
	{
		public GameObject potLabel;

		public void Init()
		{
			potLabel.SetActive(false);
			ResetView();
		}

		public void SetBankValue(int value)
		{
			// A value of 0 or less hides the label, and SetBetValue then resets and deactivates
			// the view.
			potLabel.SetActive(value > 0);
			SetBetValue(value);
		}
	}
}
