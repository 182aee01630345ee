/*
 * Waits for a battle to finish. If the winner id matches the user's id, the scenario becomes
 * ready; otherwise it reports an error and cannot start.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class          TVictoryWindowScenario : TScenario
    {
        public TVictoryWindowScenario(TScenarioParseData data, MainController mainController)
            : base(data, mainController)
        {
        }

        public override void Activate()
        {
            _mainController.battleController.OnBattleFinished += OnBattleFinished;
        }

        protected override void DeactivateInternal()
        {
            _mainController.battleController.OnBattleFinished -= OnBattleFinished;
        }

        /// <summary>
        /// A loss is reported through CanNotStartError rather than ignored. TutorController answers
        /// that by rebuilding its list of active scenarios.
        /// </summary>
        private void OnBattleFinished(FinishBattleData fbd)
        {
            if (fbd.winnerId == _mainController.battleController.user.id)
                MarkReadyToStart();
            else
                CanNotStartError("[TVictoryWindowScenario] user must win first battle");
        }
    }
}
