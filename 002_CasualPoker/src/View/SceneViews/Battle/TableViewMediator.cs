/*
 * Switches between the deck and the before-deal table objects: before the deal only beforeDealView
 * is active, after it only deckView, and the confirm step hides both.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
	public class TableViewMediator : MonoBehaviour
	{
		public GameObject deckView;
		public GameObject beforeDealView;

		public void EnableBeforeDealState()
		{
			SetView(true);
		}

		public void EnableAfterDealState()
		{
			SetView(false);
		}

		public void EnableBeforeDealConfirm()
		{
			deckView.SetActive(false);
			beforeDealView.SetActive(false);
		}

		/// <summary>
		/// The two objects always take opposite states here.
		/// </summary>
		private void SetView(bool isBeforeDealState)
		{
			deckView.SetActive(!isBeforeDealState);
			beforeDealView.SetActive(isBeforeDealState);
		}
	}
}
