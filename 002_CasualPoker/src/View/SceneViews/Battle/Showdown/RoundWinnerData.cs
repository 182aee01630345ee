/*
 * Adds round-result views over the popup data. Each player's card info is looked up by the user or
 * rival id. Winner and loser info are chosen by isUserWinner.
 */
using CasualPoker.Model.Battle;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
	public class RoundWinnerData : BasePopupData
	{
		public bool isLastRound;

		public FinishRoundCardInfo userCardInfo
		{
			get { return data.GetCardsInfoById(userData.id); }
		}

		public FinishRoundCardInfo rivalCardInfo
		{
			get { return data.GetCardsInfoById(rivalData.id); }
		}

		/// <summary>
		/// True only when both players have a non-empty hand and the board cards are non-empty; a
		/// missing info for either player fails the check.
		/// </summary>
		public bool hasCards
		{
			get { return HasCards(userCardInfo) && HasCards(rivalCardInfo) && HasCards(data.boardCards); }
		}

		/// <summary>
		/// Decided by isUserWinner alone, so on a draw the pick follows whatever that flag holds.
		/// </summary>
		public FinishRoundCardInfo GetWinnerInfo()
		{
			return isUserWinner ? userCardInfo : rivalCardInfo;
		}

		public FinishRoundCardInfo GetNotWinnerInfo()
		{
			return isUserWinner ? rivalCardInfo : userCardInfo;
		}

		private static bool HasCards(FinishRoundCardInfo info)
		{
			return info != null && HasCards(info.hand);
		}


		private static bool HasCards(AdvancedCard[] arr)
		{
			return !arr.NullOrEmpty();
		}
	}
}
