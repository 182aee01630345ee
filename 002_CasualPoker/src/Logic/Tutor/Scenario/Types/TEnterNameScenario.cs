/*
 * On a battle button click, a user who has already changed their name gets the tutor marked as
 * unable to start. Otherwise the tutor starts when TCommandsUtils says a name change is needed,
 * and if not, it waits for a later click.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor.Scenario.Commands;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class TEnterNameScenario : TBattleButtonScenario
    {
        public TEnterNameScenario(TScenarioParseData data, MainController mainController) : 
            base(data, mainController)
        {
        }

        protected override void OnBattleButtonClick()
        {
            if (_mainController.userController.user.nameChangesCount > 0)
            {
                MarkAsCanNotStart();
            }
            else if (TCommandsUtils.IsNeedToChangeName(_mainController))
            {
                MarkReadyToStart();
            }
        }
    }
}
