/*
 * Base for scenarios that react to a window opening. While active, it listens to the window
 * manager and filters openings by the window type given in the constructor. Matching openings go
 * to the subclass's parameterless OnWindowOpened.
 */
using NorleTia.WinSystem;

using CasualPoker.Logic.Controllers;
using CasualPoker.View.Windows;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public abstract class TOpenWindowScenario
        : TScenario
    {
        private readonly EWindowType _needWindowType;

        public TOpenWindowScenario(EWindowType wt, TScenarioParseData data, MainController mainController)
            : base(data, mainController)
        {
            _needWindowType = wt;
        }

        public override void Activate()
        {
            WinManager.instance.OnWindowOpened += OnWindowOpened;
        }

        protected override void DeactivateInternal()
        {
            WinManager.instance.OnWindowOpened -= OnWindowOpened;
        }

        /// <summary>
        /// This overload is the one subscribed to the manager event, because it takes the
        /// WindowType parameter. Types are compared through PokerWindowType.IsSameType rather than
        /// plain equality.
        /// </summary>
        private void OnWindowOpened(WindowType wt)
        {
            if (PokerWindowType.IsSameType(_needWindowType, wt))
                OnWindowOpened();
        }

        protected abstract void OnWindowOpened();
    }
}
