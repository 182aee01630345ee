/*
 * Plays a delayed experience animation for the hero that gained daily experience. The analyzer
 * decides whether there is anything to show. If there is, a coroutine locks that hero's experience
 * display and waits for a delay, for every window to close and for SetLocked(false). It then runs
 * the shared fly animation if the hero is visible and unlocks the display.
 */
using System.Collections;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.ExpAnimation
{
	public class ExpAnimHeroController : MonoBehaviour
	{
		private const float UNLOCK_EXP_TIME = 0.75f;

		private const float START_DELAY = 1f;

		private bool _isLocked;

		public bool hasActiveAnimation { get; private set; }

		public void InitAndTryRunAnimation(IExpAnimHeroes heroes, User u, int heroDailyExp)
		{
			ExpAnimDataAnalyzer.HeroAnimData heroAndSaveData = ExpAnimDataAnalyzer.CheckAnimationHeroAndSaveData(u, heroDailyExp);
			if (heroAndSaveData != null)
			{
				StartCoroutine(TryRunAnimation(heroes, heroAndSaveData));
			}
		}

		public void SetLocked(bool value)
		{
			_isLocked = value;
		}

		private IEnumerator TryRunAnimation(IExpAnimHeroes heroes, ExpAnimDataAnalyzer.HeroAnimData had)
		{
			hasActiveAnimation = true;
			yield return null;
			IExpAnimHero eah = heroes.GetHero(had.heroId);
			eah.LockExpShowing();
			yield return new WaitForSeconds(START_DELAY);
			yield return new WaitForAllWindowsClosed();
			while (_isLocked)
			{
				yield return null;
			}
			// When the hero is hidden, no animation runs, but the display is still unlocked.
			if (eah.GetTransfrorm().gameObject.activeInHierarchy)
			{
				ExpAnimController.TryRunAnimation(eah.GetTransfrorm(), had.expDiff);
				yield return new WaitForSeconds(UNLOCK_EXP_TIME);
			}
			eah.UnlockExpShowing();
			hasActiveAnimation = false;
		}
	}
}
