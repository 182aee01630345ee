/*
 * Waits for the main menu scene, then checks the user's first reward-sequence item. The scenario
 * becomes ready to start only if that item is ready and grants a card resource. Otherwise it
 * reports that it cannot start.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.RewardSequences;
using CasualPoker.Model.Res;
using System;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class          TGetFirstRewardScenario
        : TSceneScenario
    {
        public TGetFirstRewardScenario(TScenarioParseData data, MainController mainController)
            : base("1 - MainMenu", data, mainController)
        {
            
        }

        /// <summary>
        /// Called by the base scene scenario once "1 - MainMenu" is the active scene or has just
        /// loaded.
        /// </summary>
        protected override void OnNeededSceneIsLoaded()
        {
            if (IsFistRewardValid())
                MarkReadyToStart();
            else
                CanNotStartError("[TGetFirstRewardScenario] invalid reward");
        }

        /// <summary>
        /// Every failed check throws inside the try, so it ends as false with the exception logged.
        /// That includes an empty item or resource list and a null reference. The result is true
        /// only for a ready first item whose first resource is cardAny or cardType.
        /// </summary>
        private bool IsFistRewardValid()
        {
            var result = false;

            try {

                var rewardSequence = _mainController.userController.rewardSequence;
                var firstReward = rewardSequence.items[0];

                if (firstReward.state != RSItem.EState.ready)
                    throw new Exception("[TGetFirstRewardScenario] reward not ready");

                var resource = firstReward.resources[0].res;
                if (resource != EResource.cardAny &&
                    resource != EResource.cardType)
                    throw new Exception("[TGetFirstRewardScenario] wrong resource type: " + resource);

                result = true;
            }
            catch (Exception ex) {

                result = false;
                Debug.LogException(ex);
            }

            return result;
        }
    }
}
