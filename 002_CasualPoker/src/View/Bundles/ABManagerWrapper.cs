/*
 * Adapts the asset-bundle manager's error-policy callbacks to the game's error handler and passes
 * itself to the manager as the policy on Init. Each failure is logged with its details. Manifest
 * download, empty, parse and deserialization failures are reported as BundlesInitError, and a
 * bundle download failure as BundlesLoadingError. Every error callback returns false. A successful
 * init is passed on through OnInitComplete.
 */
using System;
using NorleTia.AssetsManager;
using CasualPoker.Logic.Controllers.Errors;

namespace CasualPoker.View.Bundles
{
    public class ABManagerWrapper : IErrorHandlingPolicy
    {
        private readonly IErrorHandler _errorHandler;
        private readonly IABManagerManualInit _abManager;

        public ABManagerWrapper(IErrorHandler eh, IABManagerManualInit abm)
        {
            _errorHandler = eh;
            _abManager = abm;
        }

        public event Action OnInitComplete;

        /// <summary>
        /// Both flags are read directly from the wrapped manager.
        /// </summary>
        public bool initInProgress => _abManager.initInProgress;
        public bool isInitialized => _abManager.isInitialized;

        /// <summary>
        /// Passes this object as the error-handling policy, so the manager's callbacks land in the
        /// methods below.
        /// </summary>
        public void Init()
        {
            _abManager.Init(this, null);
        }

        public void OnBeginRequest(string url)
        {
        }

        public void OnEndRequest(string url, string errorOrNull)
        {
        }

        public void OnRequestProgress(string url, float progress)
        {
        }

        public float GetSecondsToWaitBeforeNextTry()
        {
            throw new NotSupportedException();
        }

        public bool OnBundleDownloadError(string url, string error)
        {
            UnityEngine.Debug.LogErrorFormat("[ABM] OnBundleDownloadError: {0}, {1}", url, error);
            HandleBundleError();
            return false;
        }

        public bool OnManifestDownloadError(string url, string error)
        {
            UnityEngine.Debug.LogErrorFormat("[ABM] OnManifestDownloadError: {0}, {1}", url, error);
            HandleInitError();
            return false;
        }

        public bool OnManifestFileEmpty(string url)
        {
            UnityEngine.Debug.LogErrorFormat("[ABM] OnManifestFileEmpty: {0}", url);
            HandleInitError();
            return false;
        }

        public bool OnManifestParseError(string url, string text, Exception parseError)
        {
            UnityEngine.Debug.LogErrorFormat("[ABM] OnManifestParseError: {0}, {1}, {2}", url, text, parseError);
            HandleInitError();
            return false;
        }

        public bool OnManifestDeserializationError(string url, string text, Exception deserializeError)
        {
            UnityEngine.Debug.LogErrorFormat("[ABM] OnManifestDeserializationError: {0}, {1}, {2}", url, text, deserializeError);
            HandleInitError();
            return false;
        }

        /// <summary>
        /// Raises OnInitComplete, which BundleGameManager uses to build its bundle categories.
        /// </summary>
        public void OnInitSuccess()
        {
            OnInitComplete.Fire();
        }

        private void HandleInitError()
        {
            HandleError(E_ErrorCode.BundlesInitError);
        }

        private void HandleBundleError()
        {
            HandleError(E_ErrorCode.BundlesLoadingError);
        }

        private void HandleError(E_ErrorCode code)
        {
            _errorHandler.HandleError(code);
        }
    }
}
