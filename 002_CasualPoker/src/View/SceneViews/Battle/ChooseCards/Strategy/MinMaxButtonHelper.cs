/*
 * Shows a localized low/high two-button choice with a description and turns the clicks into
 * OnMinClick and OnMaxClick events. A strategy can subscribe to those events instead of passing
 * its own handlers. The description key is localized on every ShowButtons call.
 */
using CasualPoker.View.SceneViews.Battle.Buttons;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public class MinMaxButtonHelper
    {
        public event System.Action OnMinClick;
        public event System.Action OnMaxClick;

        private const string LEFT_BUTTON_LABEL = "ET_LOW";
        private const string RIGHT_BUTTON_LABEL = "ET_HIGH";
        private readonly string _descLabelKey;
        
        public MinMaxButtonHelper(string descLabelKey)
        {
            _descLabelKey = descLabelKey;
        }

        public void ShowButtons(UserActionButtons buttons)
        {
            buttons.ShowTwoSelectionButtonsWithDesc(Locale.GetText(LEFT_BUTTON_LABEL), MinClick, Locale.GetText(RIGHT_BUTTON_LABEL), MaxClick, Locale.GetText(_descLabelKey));
        }

        private void MinClick()
        {
            OnMinClick.Fire();
        }

        private void MaxClick()
        {
            OnMaxClick.Fire();
        }
    }
}
