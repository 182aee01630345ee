/*
 * Pairs a sequence item's data with the state its view shows.
 */
using CasualPoker.Model.RewardSequences;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceData
	{
		public RSItem realData;
		public RSItem.EState viewState;
	}
}
