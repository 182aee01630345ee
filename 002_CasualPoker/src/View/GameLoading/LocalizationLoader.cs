/*
 * Wraps the localization controller's bundle load as an ILoader. StartLoad subscribes to
 * OnBundlesLoaded and asks the controller to load from the bundle manager. The event then marks
 * the loader done and raises OnLoaded. Progress is 0 until then and 1 after.
 */
using System;
using NorleTia.Loading;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.View.Bundles;
using UnityEngine;

namespace CasualPoker.View.GameLoading
{
    public class LocalizationLoader : ILoader
    {
        public event Action<ILoader> OnLoaded;
        
        private readonly ILocalizationController _localizationController;
        private readonly BundleGameManager _bundleManager;

        public LocalizationLoader(ILocalizationController lc, BundleGameManager bm)
        {
            isDone = false;
            _localizationController = lc;
            _bundleManager = bm;
        }

        public bool isDone
        {
            get;
            private set;
        }

        public float progress
        {
            get { return isDone ? 1 : 0; }
        }

        public float progressWeightMultiplier
        {
            get { return 1; }
        }

        public void StartLoad()
        {
            // Subscribing before the call also catches a load that completes synchronously inside
            // LoadFromBundles.
            _localizationController.OnBundlesLoaded += OnBundlesLoaded;
            _localizationController.LoadFromBundles(_bundleManager);
        }

        public void Dispose()
        {
            // Only removes the handler; nothing here stops a load that is still running.
            _localizationController.OnBundlesLoaded -= OnBundlesLoaded;
        }

        private void OnBundlesLoaded()
        {
            isDone = true;
            OnLoaded.Fire(this);
        }
    }
}
