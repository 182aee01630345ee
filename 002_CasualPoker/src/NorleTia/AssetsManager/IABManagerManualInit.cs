using System;

namespace NorleTia.AssetsManager
{
    /// <summary>
    /// A bundle manager that starts only when Init is called.
    /// </summary>
    public interface IABManagerManualInit : IAssetBundleManager
    {
        bool initInProgress { get; }
        bool isInitialized { get; }

        /// <summary>
        /// Starts init; the policy hears of its requests, errors and success, and onComplete (may
        /// be null) runs after a successful init.
        /// </summary>
        void Init(IErrorHandlingPolicy policy, Action onComplete);
    }
}
