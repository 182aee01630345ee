/*
 * Becomes ready when the selected screen button changes to Pvp and TCommandsUtils finds an ability
 * to buy. Any other button, or an empty ability id, leaves it waiting for the next change.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.Logic.Tutor.Scenario.Types;
using UnityEngine;

namespace Logic.Tutor.Scenario.Types
{
    public class TBuyAbilityForDustScenario : CasualPoker.Logic.Tutor.Scenario.Types.TScreenScenario
    {
        public TBuyAbilityForDustScenario(CasualPoker.Logic.Tutor.Scenario.TScenarioParseData data,
            MainController mainController) : base(data, mainController)
        {
        }

        protected override void OnSelectedButtonChanged(string buttonName)
        {
            if (buttonName != "Pvp")
            {
                return;
            }

            string abilityId = TCommandsUtils.GetAbilityForBuying(_mainController);

            if (string.IsNullOrEmpty(abilityId))
            {
                return;
            }

            MarkReadyToStart();
        }
    }
}
