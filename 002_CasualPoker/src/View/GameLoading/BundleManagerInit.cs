/*
 * Adapts the asset-bundle wrapper's initialization to ILoader. StartLoad completes at once if the
 * wrapper is already initialized. Otherwise it subscribes to the completion event and calls Init
 * only when no initialization is running, so a second caller joins the one in progress. Progress
 * is all-or-nothing: 0 until done, then 1.
 */
using System;
using NorleTia.Loading;
using CasualPoker.View.Bundles;

namespace CasualPoker.View.GameLoading
{
    public class BundleManagerInit : ILoader
    {
        public event Action<ILoader> OnLoaded;
        private ABManagerWrapper _abWrapper;
        private bool _isDone;
        
        public BundleManagerInit(ABManagerWrapper manangerWrapper)
        {
            _abWrapper = manangerWrapper;
        }
        
        public void StartLoad()
        {
            if (_abWrapper.isInitialized)
            {
                OnInitComplete();
            }
            else
            {
                _abWrapper.OnInitComplete += OnInitComplete;
                if (!_abWrapper.initInProgress)
                {
                    _abWrapper.Init();
                }
            }
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        public float progress
        {
            get { return _isDone ? 1 : 0; }
        }

        public float progressWeightMultiplier
        {
            get { return 1; }
        }

        public void Dispose()
        {
            ClearManager();
        }

        private void OnInitComplete()
        {
            _isDone = true;
            // Unsubscribes and drops the wrapper before firing OnLoaded, so a later Dispose or a
            // repeated completion event no longer reaches this loader.
            ClearManager();
            OnLoaded.Fire(this);
        }

        private void ClearManager()
        {
            if (_abWrapper != null)
            {
                _abWrapper.OnInitComplete -= OnInitComplete;
                _abWrapper = null;
            }
        }
    }
}
