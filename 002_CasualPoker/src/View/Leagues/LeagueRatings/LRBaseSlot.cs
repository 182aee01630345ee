/*
 * Base for rating-list slots. Each subclass reports the LRContentData state it renders and its
 * height from a bounds widget, and gets the shared LRContext through Init. It can show a row's
 * reward through a lazily created LRRewardList, or show a no-reward view instead.
 */
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {

public abstract class LRBaseSlot : MonoBehaviour {
	
	[SerializeField]
	protected UIWidget _boundsWidget;

	protected LRContext _context;

	[SerializeField]
	protected LRRewardList _rewardListPrefab;

	[SerializeField]
	protected Transform _rewardListParent;

	[SerializeField]
	protected GameObject _noRewardView;

	LRRewardList _rewardList;


	abstract public LRContentData.EState targetState { get; }


	public int height {
		get { return _boundsWidget.height; }
	}


	abstract public void SetData(LRContentData contentData);


	public void Init(LRContext c) {
		_context = c;
	}


	/// <summary>
	/// Does nothing if any of the three reward references is unassigned; otherwise Init must have
	/// run, because the reward list reads gameData from the context.
	/// </summary>
	protected void TryToShowReward(LRContentData cd) {
		if (_noRewardView == null || _rewardListParent == null || _rewardListPrefab == null) {
			return;
		}

		bool emptyReward = IsEmptyReward(cd);
		_noRewardView.SetActive(emptyReward);
		_rewardListParent.gameObject.SetActive(!emptyReward);

		if (emptyReward) {
			return;
		}

		if (_rewardList == null) {
			_rewardList = _rewardListParent.AddChildSimple(_rewardListPrefab);
		}

		_rewardList.SetData(cd.reward.reward, _context.gameData);
	}


	static bool IsEmptyReward(LRContentData cd) {
		return cd.reward == null || cd.reward.isEmpty;
	}
}

}  // LeagueRatings
