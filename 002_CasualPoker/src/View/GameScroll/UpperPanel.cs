/*
 * Shows or hides the money panel and the settings button for whichever screen the anchor scroll is
 * moving to or has centred on, using per-screen flag arrays given to Init. Init also applies the
 * flags for the screen closest to the scroll's current position.
 */
using UnityEngine;

namespace CasualPoker.View.GameScroll
{
    public class UpperPanel : MonoBehaviour
    {
        [SerializeField]
        private UpperPanelAnimPart _moneyPanel;

        [SerializeField]
        private UpperPanelAnimPart _settingsButton;

        [SerializeField]
        private Scroll.BaseAnchorScroll _anchorScroll;

        [SerializeField]
        private UICenterOnChild _centerOnChild;

        private bool[] _showMoneyPanel;
        private bool[] _showSettingsButton;

        public void Init(bool[] showMoneyPanel, bool[] showSettingsButton)
        {
            _showMoneyPanel = showMoneyPanel;
            _showSettingsButton = showSettingsButton;

            _centerOnChild.onCenter += OnCenterOnChild;
            _anchorScroll.OnStartScrollTo += OnStartScrollTo;

            ScreenUpdatedHandler(_anchorScroll.FindClosestChild());
        }

        private void OnStartScrollTo(int index)
        {
            ScreenUpdatedHandler(index);
        }

        private void OnCenterOnChild( GameObject go ) {
            var index = _anchorScroll.GetItemIndex(go.transform);
            ScreenUpdatedHandler(index);
        }

        private void ScreenUpdatedHandler(int index)
        {
            // Both arrays are indexed by scroll item index, so they need one entry per item: with
            // money flags true and false, index 1 hides the money panel.
            UpdateAnimPart( _moneyPanel, _showMoneyPanel[index] );
            UpdateAnimPart( _settingsButton, _showSettingsButton[index] );
        }

        private static void UpdateAnimPart( UpperPanelAnimPart ap, bool value )
        {
            if(value)
            {
                ap.Show();
            }
            else
            {
                ap.Hide();
            }
        }
    }
}
