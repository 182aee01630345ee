/*
 * One scenario type serves several heroes, and each instance holds one hero feature class. On
 * every battle state update or new round, it checks the user's hero. If the hero has that class
 * and the battle mode is Start or Tutorial, the scenario becomes ready; in any other mode it is
 * marked as unable to start. Battles with other heroes leave it untouched.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class THeroBattleScenario
        : TScenario
    {
        /// <summary>
        /// Feature class strings that TutorController passes in for each hero-specific battle
        /// scenario type.
        /// </summary>
        public const string SHANTI = "ManaMirror";
        public const string OTTO   = "RichMan";
        public const string HAMMER = "ManaMoreDefault";
        public const string FLASH  = "ComboMan";

        private readonly string _heroFeatureClass;

        public THeroBattleScenario(string heroFreatureClass,
                TScenarioParseData data, MainController mainController)
            : base(data, mainController)
        {
            _heroFeatureClass = heroFreatureClass;
        }

        /// <summary>
        /// Tutor steps go out only when the base allows it and the current battle runs in Tutorial
        /// mode.
        /// </summary>
        public override bool needToSendTutorSteps
        {
            get
            {
                if (!base.needToSendTutorSteps)
                    return false;

                return _mainController.battleController.battleMode == EBattleMode.Tutorial;
            }
        }

        /// <summary>
        /// Both events go to the same check. The immediate call covers a battle that is already
        /// running when the scenario activates, which would otherwise wait for the next update.
        /// </summary>
        public override void Activate()
        {
            _mainController.battleController.OnGlobalStateUpdated += OnGlobalStateUpdated;
            _mainController.battleController.OnNewRound += OnGlobalStateUpdated;

            if (_mainController.battleController.isBattleInProgress)
                OnGlobalStateUpdated();
        }

        protected override void DeactivateInternal()
        {
            _mainController.battleController.OnGlobalStateUpdated -= OnGlobalStateUpdated;
            _mainController.battleController.OnNewRound -= OnGlobalStateUpdated;
        }

        private void OnGlobalStateUpdated()
        {
            var bc = _mainController.battleController;

            if (bc.user == null) {

                NorleTia.Log.Warning(
                                    "[THeroBattleScenario] null user");
                return;
            }

            var hero = _mainController.gameDataController.GetHeroById(bc.user.heroId);

            if (hero.featureClass != _heroFeatureClass)
                return;

            if (bc.battleMode == EBattleMode.Start ||
                    bc.battleMode == EBattleMode.Tutorial)
            {
                MarkReadyToStart();
            }
            else
                MarkAsCanNotStart();
        }
    }
}
