/*
 * Becomes ready to start when the all-abilities window opens and TAbilityForUpgrade reports a new
 * ability to use. If it reports none, the scenario keeps waiting for the next opening.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Windows;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class THeroAbilityScenario : TOpenWindowScenario
    {
        public THeroAbilityScenario(TScenarioParseData data, MainController mainController)
            : base(EWindowType.AllAbilities, data, mainController)
        {}

        protected override void OnWindowOpened()
        {
            if (TAbilityForUpgrade.IsHasNewAbilityToUse(_mainController))
                MarkReadyToStart();
        }
    }
}
