/*
 * Waits for a game state change. Entering a battle marks the scenario ready. Returning to the main
 * menu reports that it can't start, which marks it finished and logs an error. Other states are
 * ignored.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class TBattleScenario : TScenario
    {
        public TBattleScenario(TScenarioParseData data, MainController mainController) :
            base(data, mainController)
        {
        }

        public override void Activate()
        {
            _mainController.OnGameStateChanged += OnGameStateChanged;
        }

        protected override void DeactivateInternal()
        {
            _mainController.OnGameStateChanged -= OnGameStateChanged;
        }

        private void OnGameStateChanged(EGameState state)
        {
            if (state == EGameState.MainMenu)
            {
                CanNotStartError("[TBattleScenario] main menu battle tutor termination!");
            }
            else if (state == EGameState.BattleInProgress)
            {
                MarkReadyToStart();
            }
        }
    }
}
