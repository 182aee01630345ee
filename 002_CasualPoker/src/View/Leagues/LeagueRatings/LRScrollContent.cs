/*
 * One scroll cell that borrows a slot view from the pool matching its data's state. It swaps the
 * view when the state changes and returns it to the pool on release. Init must supply the pool
 * before SetData is called.
 */
using Scroll.Content;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRScrollContent : VariousHeightContent {

	LRSlotsPool _pool;

	LRBaseSlot _view;


	public void Init(LRSlotsPool pool) {
		_pool = pool;
	}


	override public void SetData(BaseContentData data) {
		LRContentData lrData = data as LRContentData;

		SyncView(lrData);
		_view.SetData(lrData);
	}


	override public int GetHeight() {
		if (_view == null) {
			return 0;
		}
		return _view.height;
	}


	override public void ReleaseView() {
		if (_view != null) {
			_pool.ReturnSlot(_view);
			_view = null;
		}
	}


	void SyncView(LRContentData lrData) {
		if (_view != null && _view.targetState != lrData.state) {
			ReleaseView();
		}

		if (_view == null) {
			_view = _pool.GetSlot(lrData.state);
			// The borrowed slot is moved under this cell, and its position and scale are reset.
			_view.transform.SetParent(transform);
			TransformUtils.ResetPosAndScale(_view.transform);
			NGUITools.MarkParentAsChanged(_view.gameObject);
		}
	}
}

}  // LeagueRatings
