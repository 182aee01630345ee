/*
 * Base for scenarios decided when the battle button is clicked. It subscribes the subclass's
 * OnBattleButtonClick while active and asks for an instant start, so MarkReadyToStart raises
 * OnReadyToStartInstant.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.SceneViews.Base;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public abstract class TBattleButtonScenario : TScenario
    {
        protected abstract void OnBattleButtonClick();
        
        public TBattleButtonScenario(TScenarioParseData data, MainController mainController) :
            base(data, mainController)
        {
        }

        public override bool needInstantStart => true;
        
        public override void Activate()
        {
            UIGameEvents.OnBattleButtonClick += OnBattleButtonClick;
        }

        protected override void DeactivateInternal()
        {
            UIGameEvents.OnBattleButtonClick -= OnBattleButtonClick;
        }
    }
}
