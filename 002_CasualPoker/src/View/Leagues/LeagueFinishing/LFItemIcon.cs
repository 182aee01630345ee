/*
 * Extends the reward sequence icon with a capsule title label. Showing a capsule also activates
 * the label with the capsule's title, and the label's object is appended to the list of objects
 * the base builds.
 */
using System.Collections.Generic;
using CasualPoker.Model.Capsules;
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueFinishing
{
	public class LFItemIcon : SequenceItemIcon
	{
		[SerializeField]
		protected UILabel _capsuleTitle;
		
		protected override void ShowCapsule(CapsuleType ct)
		{
			base.ShowCapsule(ct);
			
			_capsuleTitle.gameObject.SetActive(true);
            _capsuleTitle.text = ct.title;
		}
		
		protected override List<GameObject> CreateAllObjects()
		{
			var list = base.CreateAllObjects();
			list.Add(_capsuleTitle.gameObject);
			return list;
		}
	}
}
