/*
 * Loader that finishes when the scene-wide bundle loader of SceneBundlesController finishes, even
 * when it is started before that loader exists. StartLoad either waits for the controller's static
 * start event or attaches at once; completion removes both subscriptions and raises OnLoaded.
 */
using System;
using NorleTia.Loading;

namespace CasualPoker.View.GameLoading.Scene {

public class SceneBundleWaitLoader : ILoader {

    private bool _loadStarted;

    public event Action<ILoader> OnLoaded;

    public void StartLoad() {
        _loadStarted = true;

        // The controller creates its loader before raising OnStartLoading, so
        // OnSceneBundlesStartLoad finds a loader when it is reached through the event.
        if (SceneBundlesController.sceneBundlesLoader == null) {
            SceneBundlesController.OnStartLoading += OnSceneBundlesStartLoad;
        } else {
            OnSceneBundlesStartLoad();
        }
    }

    public bool isDone {
        get {
            // Before StartLoad, or while the controller has no loader, this reports not done and a
            // progress of 0.
            if (!_loadStarted || SceneBundlesController.sceneBundlesLoader == null) {
                return false;
            }

            return SceneBundlesController.sceneBundlesLoader.isDone;
        }
    }

    public float progress {
        get {
            if (!_loadStarted || SceneBundlesController.sceneBundlesLoader == null) {
                return 0f;
            }

            return SceneBundlesController.sceneBundlesLoader.progress;
        }
    }

    public void Dispose() {
        ClearAll();
    }

    private void OnSceneBundlesStartLoad() {
        if (SceneBundlesController.sceneBundlesLoader.isDone) {
            OnLoadComplete(SceneBundlesController.sceneBundlesLoader);
        } else {
            SceneBundlesController.sceneBundlesLoader.OnLoaded += OnLoadComplete;
        }
    }

    private void OnLoadComplete(ILoader l) {
        ClearAll();
        OnLoaded.Fire(this);
    }

    private void ClearAll() {
        if (SceneBundlesController.sceneBundlesLoader != null) {
            SceneBundlesController.sceneBundlesLoader.OnLoaded -= OnLoadComplete;
        }

        SceneBundlesController.OnStartLoading -= OnSceneBundlesStartLoad;
    }
}

}
