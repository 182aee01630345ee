/*
 * Shows a loading indicator over the active window while that window's loading controller reports
 * loading. UpdateView binds to the new window's controller and moves the OnStateChanged
 * subscription off the previous one. It also starts a show lock that keeps the indicator hidden
 * for _showLockTime; when the timer ends, ResetShowLock checks visibility again. Windows that are
 * not PokerBaseWindow give no controller, so the indicator stays hidden for them.
 */
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows.Loading
{
    public class WindowLoadingView : MonoBehaviour
    {
        [SerializeField] protected float _showLockTime;
        [SerializeField] protected GameObject _viewPart;
        
        private WindowLoadingController _loadingController;
        private bool _showIsLocked;

        //----------------------------------------------------------------------------------------------------------------
        
        public void Init()
        {
            SetActive(false);
        }
        
        private void OnDestroy()
        {
            // Drops a pending ResetShowLock so the timer does not call into this destroyed object.
            Singleton<Timer>.instance.Remove(ResetShowLock);
        }
        
        public void UpdateView(BaseWindow activeWindow)
        {
            SetLoadingController(GetLoadingController(activeWindow));
            SetShowLock();
            UpdateVisibility();
        }
        
        private void SetShowLock()
        {

            // Removing the pending call first makes repeated UpdateView calls restart the delay
            // instead of queueing several resets. Example: with _showLockTime 0.5, a window still
            // loading after 0.5 seconds gets the indicator at that point.
            Singleton<Timer>.instance.Remove(ResetShowLock);
            _showIsLocked = true;
            Singleton<Timer>.instance.AddDelayCall(ResetShowLock, _showLockTime);
        }

        private void ResetShowLock()
        {
            _showIsLocked = false;
            UpdateVisibility();
        }
        
        private WindowLoadingController GetLoadingController(BaseWindow activeWindow)
        {
            PokerBaseWindow pokerWin = activeWindow as PokerBaseWindow;
            if(pokerWin != null)
                return pokerWin.loadingController;
            return null;
        }
        
        private void SetLoadingController(WindowLoadingController lc)
        {
            if (_loadingController != null)
            {
                _loadingController.OnStateChanged -= OnControllerStateChanged;
            }
            _loadingController = lc;
            if (_loadingController != null)
            {
                _loadingController.OnStateChanged += OnControllerStateChanged;
            }
        }
        
        private void OnControllerStateChanged()
        {
            SetActive(_loadingController.isLoadingInProgress);
        }
        
        private void UpdateVisibility()
        {
            bool hide = _showIsLocked || (_loadingController == null) ||
                        !_loadingController.isLoadingInProgress;
            SetActive(!hide);
        }
        
        private void SetActive(bool value)
        {
            _viewPart.SetActive(value);
        }

    }
}
