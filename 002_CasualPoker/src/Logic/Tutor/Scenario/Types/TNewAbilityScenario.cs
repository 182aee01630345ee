/*
 * Becomes ready to start as soon as the Pvp bottom button is selected, with no other condition.
 */
using CasualPoker.Logic.Controllers;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class TNewAbilityScenario : TScreenScenario
    {
        public TNewAbilityScenario(TScenarioParseData data, MainController mainController)
            : base(data, mainController) { }

        protected override void OnSelectedButtonChanged(string buttonName)
        {
            if (buttonName == "Pvp")
                MarkReadyToStart();
        }
    }
}
