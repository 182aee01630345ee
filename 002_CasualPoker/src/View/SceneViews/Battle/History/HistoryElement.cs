/*
 * Describes saved battle history entries for HistoryController.Restore. Each entry carries a
 * readonly type tag, so Restore can switch on it.
 */
using CasualPoker.Model.Battle;

namespace CasualPoker.View.SceneViews.Battle.History
{
	public abstract class HistoryElement
	{
		public enum HistoryElementType
		{
			Undefined,
			RoundFinish,
			Ability
		}

		public readonly HistoryElementType type;

		protected HistoryElement(HistoryElementType type)
		{
			this.type = type;
		}
	}

	public class HistoryRoundData : HistoryElement
	{
		/// <summary>
		/// Round result data, which Restore copies into a RoundWinnerData.
		/// </summary>
		public readonly FinishRoundData data;

		public HistoryRoundData(FinishRoundData data)
			: base(HistoryElementType.RoundFinish)
		{
			this.data = data;
		}
	}
}
