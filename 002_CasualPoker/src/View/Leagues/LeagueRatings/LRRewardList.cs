/*
 * Shows a reward as an experience amount plus at most one other resource icon, then realigns the
 * layout table.
 */
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Res;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {
public class LRRewardList : MonoBehaviour {

	[SerializeField]
	protected UILabel _expLabel;

	[SerializeField]
	protected GameObject _secondRewardView;

	[SerializeField]
	protected Transform _iconParent;

	[SerializeField]
	protected SequenceItemIcon _iconPrefab;

	[SerializeField]
	protected UITable _alignTable;

	SequenceItemIcon _icon;

	const int MAX_NOT_EXP_REWARDS_COUNT = 1;


	public void SetData(Resource[] reward, IGameDataController gd) {
		// The icon is created once on first use and reused; later calls only refresh it.
		if (_icon == null) {
			_icon = _iconParent.AddChildSimple(
				_iconPrefab,
				true,
				_iconPrefab.gameObject.layer != _secondRewardView.layer
			);
		}

		// Hidden first, so it stays off when the reward has no non-experience resource.
		_secondRewardView.SetActive(false);

		int otherResCount = 0;
		foreach (Resource res in reward) {
			if (res.res == EResource.exp) {
				ExpResource expRes = res as ExpResource;

				_expLabel.text = expRes.amount.ToString(
					"N0"
				);
			} else {
				// Only the first non-experience resource is shown; each further one is logged as
				// an error and skipped.
				if (otherResCount < MAX_NOT_EXP_REWARDS_COUNT) {
					otherResCount++;
					_secondRewardView.SetActive(true);
					_icon.ShowRes(res, gd);
				} else {
					Debug.LogErrorFormat("[LRRewardList] Too many resources. Not showed: {0}", res.res);
				}
			}
		}

		if (_alignTable != null) {
			_alignTable.Reposition();
		}
	}
}

}  // LeagueRatings
