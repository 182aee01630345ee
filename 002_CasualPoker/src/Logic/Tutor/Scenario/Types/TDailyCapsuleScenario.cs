/*
 * Starts the daily-capsule tutor when the bank screen is visible and the capsule notifier reports
 * at least one item. The check runs both on screen button changes and on notifier count changes,
 * so either condition may become true first. Activate creates the capsule helper and Deactivate
 * removes it.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.View.Capsules;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public class TDailyCapsuleScenario : TScreenScenario
    {
        private TTutorDailyCapsule _dailyCapsule;

        public TDailyCapsuleScenario(TScenarioParseData data, MainController mainController) :
            base(data, mainController)
        {
        }

        public override void Activate()
        {
            _dailyCapsule = new TTutorDailyCapsule(_mainController);
            _dailyCapsule.timeNotif.OnCountChanged += OnEventCountChanged;

            base.Activate();
        }

        protected override void DeactivateInternal()
        {
            // The base cleanup runs first, then the helper is disposed.
            base.DeactivateInternal();
            DisposeCapsule();
        }

        protected override void OnSelectedButtonChanged(string buttonName)
        {
            CheckStartTutor();
        }

        private void OnEventCountChanged()
        {
            CheckStartTutor();
        }

        private void CheckStartTutor()
        {
            // Both conditions must hold at the same time; either one alone does nothing.
            if (TCommandsUtils.IsBankScreenVisible() && _dailyCapsule.timeNotif.notifCount > 0)
            {
                MarkReadyToStart();
            }
        }

        private void DisposeCapsule()
        {
            // The null check lets DisposeCapsule run safely when no helper exists.
            if (_dailyCapsule != null)
            {
                _dailyCapsule.timeNotif.OnCountChanged -= OnEventCountChanged;
                _dailyCapsule.Dispose();
                _dailyCapsule = null;
            }
        }
    }
}
