/*
 * Queue command that lays out the full list of rewards from an opened capsule in a grid. The
 * constructor merges all dust into one entry, sorts the list by weight and clears the grid. On
 * execution it suppresses the top panel's fly animation for each money reward, plays a sound and
 * the Prize trigger, creates one view per reward and repositions the grid before finishing.
 */
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Res;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.SceneViews.MainMenu;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class ShowAllBonusesCommand : BaseCommand
	{
		private const string SHOW_PRIZE_GRID_TRIGGER = "Prize";

		readonly UIGrid _grid;
		readonly Animator _windowAnimator;
		readonly List<Resource> _resources;
        readonly UserController _userController;
        readonly IGameDataController _gameDataController;
		readonly CapsuleResourceView _resourceViewPrefab;

		public ShowAllBonusesCommand(Animator windowAnimator, UIGrid grid, CapsuleResourceView resourcePrefab, IList<Resource> resources, IGameDataController controller, UserController userController)
		{
			_resourceViewPrefab = resourcePrefab;
			_gameDataController = controller;
			_windowAnimator = windowAnimator;
			_userController = userController;
			_resources = ProcessDust(resources);
			_resources.Sort(SortResources);
			_grid = grid;
			// The grid is emptied as soon as the command is built, not when it runs.
			Reset();
		}

		#region Base class override
		protected override void InternalExecute()
		{
			BlockMoneyFlyAnim();
			ShowBonuses();
		}
		#endregion

		#region Main logic
		private void ShowBonuses()
		{
			CPAudioController.PlayEvent(EEventTag.CapsuleRewardList);
			_windowAnimator.SetTrigger(SHOW_PRIZE_GRID_TRIGGER);
			InstantiateAndSetResources();
			_grid.Reposition();
			OnFinish();
		}

		private void InstantiateAndSetResources()
		{
			foreach (var res in _resources)
			{
				CapsuleResourceView view = _grid.transform.AddChildSimple(_resourceViewPrefab, true, true);
                view.Show(_gameDataController, _userController, res, true);
			}
		}

		private void Reset()
		{
			_grid.gameObject.ClearChildren();
		}

		private void BlockMoneyFlyAnim()
		{
			foreach (var resH in _resources)
			{
				if (resH.res == EResource.money)
				{
					var moneyRes = resH as MoneyResource;
					TopPanelFlyAnim.IgnoreNextAnim(moneyRes.money.type);
				}
			}
		}

		/// <summary>
		/// Dust money and cards that carry dust are left out of the result, and their amounts are
		/// summed into one dust entry at the end. E.g. 50 dust money, a card with dust 20 and 100
		/// soft money yield the soft money plus one dust entry of 70. A card with a dust count of
		/// zero is kept as a card.
		/// </summary>
		private static List<Resource> ProcessDust(IList<Resource> resources)
		{
			int dust = 0;
			var result = new List<Resource>();
			foreach (Resource resource in resources)
			{
				switch (resource.res)
				{
					case EResource.money:
						var moneyRes = resource as MoneyResource;
						if (moneyRes.money.type == MoneyData.EType.dust)
						{
							dust += moneyRes.money.value;
						}
						else
						{
							result.Add(moneyRes);
						}
						break;
					case EResource.card:
						var cardRes = resource as CardResource;
						if (cardRes.dustCount > 0)
						{
							dust += cardRes.dustCount;
						}
						else
						{
							result.Add(resource);
						}
						break;
					default:
						result.Add(resource);
						break;
				}
			}

			if (dust > 0)
			{
				result.Add(new MoneyResource(MoneyData.Dust(dust)));
			}

			return result;
		}

		private int SortResources(Resource r1, Resource r2)
		{
			return GetWeight(r1).CompareTo(GetWeight(r2));
		}

		/// <summary>
		/// Lower weights sort first: other money 100, dust 200, experience 300, cards at (rarity +
		/// 1) × 1000, or 1000 when no ability data is found. Any other resource type uses its enum
		/// value as its weight.
		/// </summary>
		private int GetWeight(Resource r)
		{
			switch (r.res)
			{
				case EResource.money:
					var moneyRes = r as MoneyResource;
					return moneyRes.money.type == MoneyData.EType.dust ? 200 : 100;
				case EResource.card:
					var cardRes = r as CardResource;
					AbilityData data = _gameDataController.GetAbilityData(cardRes.heroId, cardRes.abilityId);
					if (data != null)
						return ((int)data.rarity + 1) * 1000;
					return 1000;
				case EResource.exp:
					return 300;
				default:
					return (int)r.res;
			}
		}		
		#endregion
	}
}
