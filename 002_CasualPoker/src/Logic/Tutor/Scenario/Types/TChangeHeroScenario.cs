/*
 * On a battle button click, counts the marked heroes. More than one means the tutor can't start
 * and is marked finished. Exactly one starts it once the user's battle count reaches the
 * countGamesOfferOtherHero setting. With no marked hero, or too few battles, it waits for a later
 * click.
 */
using CasualPoker.Logic.Controllers;
using UnityEngine;

namespace Logic.Tutor.Scenario.Types
{
    public class TChangeHeroScenario : CasualPoker.Logic.Tutor.Scenario.Types.TBattleButtonScenario
    {
        public TChangeHeroScenario(CasualPoker.Logic.Tutor.Scenario.TScenarioParseData data, MainController mainController) : base(data, mainController)
        {
        }

        protected override void OnBattleButtonClick()
        {
            int markedCount = _mainController.heroBattleActivityController.GetMarkedHeroCount();

            if (markedCount > 1)
            {
                MarkAsCanNotStart();
            }
            else if (markedCount == 1)
            {
                int battleCount = _mainController.userController.user.battleCount;
                int countGamesOfferOtherHero = _mainController.gameDataController.settings.countGamesOfferOtherHero;
                
                // Example: with the setting at 3, a click after 2 battles keeps waiting, and a
                // click after 3 battles starts the tutor.
                if (battleCount >= countGamesOfferOtherHero)
                {
                    MarkReadyToStart();
                }
            }
        }
    }
}
