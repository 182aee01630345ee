/*
 * Base for scenarios driven by the bottom panel. It holds the current BottomPanelButtonController,
 * which arrives and leaves through UIGameEvents init and destroy events, and forwards that
 * controller's selected-button changes to the subclass. Activation also picks up a controller that
 * is already initialized. This way a scenario works whether it activates before or after the panel
 * is built.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.SceneViews.Base;

using CasualPoker.View.GameScroll;
using CasualPoker.Logic.Tutor.Scenario.Commands;

namespace CasualPoker.Logic.Tutor.Scenario.Types
{
    public abstract class          TScreenScenario :
                                            TScenario
    {
        private BottomPanelButtonController _bottomButtons;

        public TScreenScenario(TScenarioParseData data, MainController mainController)
            : base(data, mainController)
        {}

        /// <summary>
        /// Name of the selected bottom button, or null while no controller is held.
        /// </summary>
        protected string currentScreen
        {
            get
            {
                if (_bottomButtons == null)
                    return null;
                return _bottomButtons.selectedButton;
            }
        }

        public override void Activate()
        {
            UIGameEvents.OnBottomButtonInit += OnBottomButtonInit;
            UIGameEvents.OnBottomButtonDestroy += OnBottomButtonDestroy;

            BottomPanelButtonController bpbc;
            bpbc = TCommandsUtils.GetBottomButtons();

            if (bpbc != null && bpbc.isInited) {

                OnBottomButtonInit(bpbc);

                // The current selection is replayed only when no window is shown or requested.
                // With a window open, the subclass waits for the next real selection change.
                if (bpbc.selectedButton != null &&
                        !NorleTia.WinSystem.WinManager.instance.HasAnyWindowsOrOpenRequests())
                {
                    OnSelectedButtonChanged(bpbc.selectedButton);
                }
            }
        }

        protected override void DeactivateInternal()
        {
            UIGameEvents.OnBottomButtonInit -= OnBottomButtonInit;
            UIGameEvents.OnBottomButtonDestroy -= OnBottomButtonDestroy;

            ClearBottomButtons();
        }
        //=====================
        //  PROTECTED
        //=====================
        protected abstract void OnSelectedButtonChanged(string buttonName);
        //=====================
        private void OnBottomButtonInit(BottomPanelButtonController bpbc)
        {
            // A second init without a destroy would leave the old controller still subscribed. The
            // error is logged and the old controller is detached before the new one is taken.
            if (_bottomButtons != null)
            {
                NorleTia.Log.Error(
                    "[TScreenScenario] not null bottomButtons");

                ClearBottomButtons();
            }

            _bottomButtons = bpbc;
            AddButtomButtonsCallbacks();
        }

        private void OnBottomButtonDestroy(BottomPanelButtonController bpbc)
        {
            ClearBottomButtons();
        }

        private void AddButtomButtonsCallbacks()
        {
            _bottomButtons.OnSelectedButtonChanged +=
                OnSelectedButtonChanged;
        }

        /// <summary>
        /// Does nothing when no controller is held, so the destroy event and deactivation can both
        /// call it.
        /// </summary>
        private void ClearBottomButtons()
        {
            if (_bottomButtons != null)
            {
                _bottomButtons.OnSelectedButtonChanged -=
                    OnSelectedButtonChanged;

                _bottomButtons = null;
            }
        }
    }
}
