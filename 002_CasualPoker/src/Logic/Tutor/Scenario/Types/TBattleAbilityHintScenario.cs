/*
 * Starts its tutor whenever the game asks for a battle hint. The ability id, the hint message and
 * the highlighted places converted to JSON are stored as macro arguments, then the scenario is
 * marked ready. Each new hint replaces the previous arguments.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Base;
using UnityEngine;

namespace Logic.Tutor.Scenario.Types
{
    public class TBattleAbilityHintScenario : CasualPoker.Logic.Tutor.Scenario.TScenario
    {

        public TBattleAbilityHintScenario(CasualPoker.Logic.Tutor.Scenario.TScenarioParseData data,
            MainController mainController) : base(data, mainController)
        {
        }

        public override void Activate()
        {
            UIGameEvents.NeedToShowBattleHint += NeedToShowBattleHint;
        }

        protected override void DeactivateInternal()
        {
            UIGameEvents.NeedToShowBattleHint -= NeedToShowBattleHint;
        }

        private void NeedToShowBattleHint(BattleHint bh)
        {
            RunScenario(bh);
        }

        private void RunScenario(BattleHint bh)
        {
            // The dictionary is cleared rather than replaced, so only this hint's three keys
            // remain when the macros read it.
            if (macrosArguments == null)
            {
                macrosArguments = new System.Collections.Generic.Dictionary<string, object>();
            }
            else
            {
                macrosArguments.Clear();
            }

            macrosArguments["ABILITY_ID"] = bh.abilityId;
            macrosArguments["HINT_DESC"] = bh.message;
            macrosArguments["HIGHLIGHTED_PLACES"] = bh.ConvertPlacesToJson();
            MarkReadyToStart();
        }
    }
}
