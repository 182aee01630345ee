/*
 * Becomes ready the moment the rival abilities view starts showing an ability, and reports
 * needInstantStart as true.
 */
using CasualPoker.View.SceneViews.Battle.Abilities;
using CasualPoker.Logic.Controllers;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class      TRivalAbilityScenario : TScenario
    {
        public TRivalAbilityScenario(TScenarioParseData data, MainController mainController)
            : base(data, mainController)
        {}

        public override bool needInstantStart
        {
            get { return true; }
        }

        public override void Activate()
        {
            // The event is static, so the handler has to be removed in DeactivateInternal.
            // Otherwise the static event would keep calling this instance after deactivation.
            RivalAbilitiesViewController.OnStartShowingAbility += OnStartShowingAbility;
        }

        protected override void DeactivateInternal()
        {
            RivalAbilitiesViewController.OnStartShowingAbility -= OnStartShowingAbility;
        }

        private void OnStartShowingAbility()
        {
            MarkReadyToStart();
        }
    }
}
