/*
 * Background shown under the active window. The main object is active only when there is an active
 * window, and the over panel is then sorted just below that window. Example: a window with sorting
 * order 10 puts the over panel at 9.
 */
using NorleTia.WinSystem;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Windows
{
    public class OverBlackoutPanel : BaseWindowBackground
    {
        [SerializeField] protected GameObject _mainGO;
        [SerializeField] protected Transform _overParent;
        [SerializeField] protected UIPanel _overPanel;
    
    //----------------------------------------------------------------------------------------------------------------
		
        public Transform overParent
        {
            get { return _overParent; }
        }
        
        protected override void UpdateVisibility(BaseWindow activeWindow)
        {
            _mainGO.SetActive(activeWindow != null);
            if (activeWindow != null)
            {
                PokerBaseWindow.SetPanelSortingOrder(_overPanel, activeWindow.sortingOrder - 1);
            }
        }
	
    }
}
