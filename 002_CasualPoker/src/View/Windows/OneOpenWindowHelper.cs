/*
 * Tracks at most one window that it opened and replaces it when another is requested. ShowWindow
 * ignores a request equal to the current one; otherwise it closes the previous window and shows
 * the new one through WinManager.
 */
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows
{
    public class OneOpenWindowHelper
    {
        private BaseWindowInfo _lastOpenWindowInfo;
    
        public EWindowType currentWindowType
        {
            get
            {
                // Maps the window type's nameId to EWindowType, giving Undefined when nothing is
                // tracked or the name does not match.
                return _lastOpenWindowInfo != null ? 
                    EnumUtils.GetValueByLowerCaseString(_lastOpenWindowInfo.windowType.nameId, EWindowType.Undefined) :
                    EWindowType.Undefined;
            }
        }
        
        public BaseWindowInfo lastOpenWindowInfo
        {
            get { return _lastOpenWindowInfo; }
        }

        public void CloseOpenedWindow()
        {
            if (_lastOpenWindowInfo == null)
                return;

            // A request that is still queued is withdrawn; only when none was removed is the
            // window taken as open and closed by type.
            int removedCount = Singleton<WinManager>.instance.
                RemoveWindowOpenRequests(_lastOpenWindowInfo);
            
            if (removedCount == 0)
            {
                Singleton<WinManager>.instance.CloseWindow(_lastOpenWindowInfo.windowType);
            }
            _lastOpenWindowInfo = null;
        }

        public void ShowWindow(BaseWindowInfo winInfo)
        {
            if(_lastOpenWindowInfo != null && 
               _lastOpenWindowInfo.Equals(winInfo))
            {
                return;
            }
            
            CloseOpenedWindow();
            _lastOpenWindowInfo = winInfo;
            Singleton<WinManager>.instance.ShowWindow(winInfo);
        }
    }
}
