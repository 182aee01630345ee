/*
 * Becomes ready when the Pvp bottom button is selected and the user has played at least
 * NEED_BATTLE_COUNT battles.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor.Scenario;
using CasualPoker.Logic.Tutor.Scenario.Types;

namespace Logic.Tutor.Scenario.Types
{
    public class TLeagueScenario : TScreenScenario
    {
        private const int NEED_BATTLE_COUNT = 1;

        public TLeagueScenario(TScenarioParseData data, MainController mainController)
            : base(data, mainController) {}

        protected override void OnSelectedButtonChanged(string buttonName)
        {
            if (buttonName != "Pvp")
                return;

            var user = _mainController.userController.user;

            // With NEED_BATTLE_COUNT at 1, a user with 0 battles is skipped and checked again on
            // the next button change.
            if (user.battleCount < NEED_BATTLE_COUNT)
                return;

            MarkReadyToStart();
        }
    }
}
