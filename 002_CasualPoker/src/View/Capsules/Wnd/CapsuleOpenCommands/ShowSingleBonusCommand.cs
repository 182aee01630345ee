/*
 * Queue command that presents one reward from the capsule in the single-bonus view. It fills the
 * view with a count of the rewards still to come. It then either shows the ability title and
 * rarity for a card or runs the generic prize animation. When the window reports the single-bonus
 * animation finished, the view's counter starts and the command finishes.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Res;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.SceneViews.MainMenu;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class ShowSingleBonusCommand : BaseCommand
	{
		readonly UserController _userController;
        readonly IGameDataController _dataController;
		readonly SingleBonusView _bonusView;
		readonly CapsuleBonusWindow _window;
		readonly int _totalResourcesCount;
		readonly Resource _resource;
		readonly int _resourceId;

		public ShowSingleBonusCommand(CapsuleBonusWindow window, SingleBonusView bonusView,
			Resource[] resources, int resourceId, IGameDataController gameDataController, UserController userController)
		{
            _totalResourcesCount = resources.Length;
			_dataController = gameDataController;
            _resource = resources[resourceId];
			_userController = userController;
			_resourceId = resourceId;
			_bonusView = bonusView;
			_window = window;
		}

		protected override void InternalExecute()
		{
			_window.OnShowSingleBonusAnimationFinished += this.StartResourceCounter;
			// The label is the number of rewards after this one: with 5 resources and resourceId 1
			// it reads 3; the last reward shows 0.
			_bonusView.SetData(_dataController, _resource, _userController, (_totalResourcesCount - _resourceId - 1).ToString());
			
			if (_resource.res == EResource.card)
			{
				var resourceCard = _resource as CardResource;
				AbilityData data = _dataController.GetAbilityData(resourceCard.heroId, resourceCard.abilityId);
				// Normal rarity gets an empty label; every other rarity uses its display name.
				string rarityString = data.rarity == ERarity.Normal ? String.Empty : ViewConstants.GetRarityName(data.rarity);
				_window.ShowAbilityData(data.title, rarityString);
			}
			else
			{
				_window.RunShowSinglePrizeAnimation();
			}
			CPAudioController.PlayEvent(EEventTag.CapsuleReward);
		}

		protected override void Clear()
		{
			_window.OnShowSingleBonusAnimationFinished -= this.StartResourceCounter;
		}

		private void StartResourceCounter()
		{
			_bonusView.StartCounter();
			OnFinish();
		}		
	}
}
