/*
 * Starts its tutor when a reward ability card begins its dust animation. The handler records the
 * scene hierarchy paths of the card and of its parent as macro arguments, then marks the scenario
 * ready. The event subscription lasts only from Activate to Deactivate.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.SceneViews.Base;
using UnityEngine;

namespace Logic.Tutor.Scenario.Types
{
    public class TAbilityDustAnimationScenario : CasualPoker.Logic.Tutor.Scenario.TScenario
    {
        public TAbilityDustAnimationScenario(CasualPoker.Logic.Tutor.Scenario.TScenarioParseData data,
            MainController mainController) : base(data, mainController)
        {
        }

        public override void Activate()
        {
            UIGameEvents.OnAbilityDustAnimationStart += OnAbilityDustAnimationStart;
        }

        protected override void DeactivateInternal()
        {
            UIGameEvents.OnAbilityDustAnimationStart -= OnAbilityDustAnimationStart;
        }

        private void OnAbilityDustAnimationStart(RewardAbilityCardView racv)
        {
            // The dictionary is reused and cleared on each trigger, so values from an earlier
            // trigger don't linger.
            if (macrosArguments == null)
            {
                macrosArguments = new System.Collections.Generic.Dictionary<string, object>();
            }
            else
            {
                macrosArguments.Clear();
            }

            // These keys become the arguments of macros inserted without their own arguments.
            macrosArguments["REWARD_ABILITY_PATH"] = GameObjectUtils.GetHierarchyPath(racv.gameObject);
            macrosArguments["ABILITY_PARENT_PATH"] =
                GameObjectUtils.GetHierarchyPath(racv.transform.parent.gameObject);
            MarkReadyToStart();
        }
    }
}
