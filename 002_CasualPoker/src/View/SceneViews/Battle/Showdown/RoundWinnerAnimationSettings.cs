/*
 * Durations for the round winner popup, editable as an asset created from the editor menu; the
 * popup waits these many seconds between its animation steps.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
	[CreateAssetMenu(fileName = "RoundWinnerAnimationSettings", menuName = "Casual Poker/RoundWinnerAnimationSettings")]
	public class RoundWinnerAnimationSettings : ScriptableObject
	{
		public float flyCardsTime;
		public float showCombinationTime;
		public float minCombinationTime;
		public float lastRoundShowCombinationTime;
		public float showWinnerTime;
		public float hideTime;

		/// <summary>
		/// The last round uses lastRoundShowCombinationTime; every other round uses
		/// showCombinationTime.
		/// </summary>
		public float GetCombinationTime(bool isLastRound)
		{
			return isLastRound ? lastRoundShowCombinationTime : showCombinationTime;
		}
	}
}
