/*
 * Slot for the Empty state; SetData shows nothing, so only the prefab's height affects the list.
 */
namespace CasualPoker.View.Leagues.LeagueRatings {

public class LREmptySlot : LRBaseSlot {

	override public LRContentData.EState targetState {
		get { return LRContentData.EState.Empty; }
	}


	override public void SetData(LRContentData contentData) {}
}

}  // LeagueRatings
