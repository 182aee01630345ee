/*
 * Loading controller for windows that never load: isLoadingInProgress is always false, so anything
 * driven by it stays in the not-loading state.
 */
using System;

namespace CasualPoker.View.Windows.Loading
{
    public class DummyLoadingController : WindowLoadingController
    {
        public DummyLoadingController()
        {
        }
    
        public event Action OnStateChanged;
    
        public bool isLoadingInProgress
        {
            get { return false; }
        }
        
        private void FixCompilationWarning()
        {
            OnStateChanged.Fire();
        }
    }
}
