/*
 * Starts every configured scene bundle behaviour and tracks them through one static manual loader,
 * which other code reads via sceneBundlesLoader. Each completion lowers the in-progress count and
 * updates progress, and the last one marks the loader done. OnDestroy detaches the handlers and
 * disposes the static loader, setting it back to null.
 */
using System;
using NorleTia.Loading;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.GameLoading.Scene {

public class SceneBundlesController : MonoBehaviour {

    [SerializeField]
    SceneBundleBehaviour[] _bundleBehaviours;

    [SerializeField]
    private bool _loadOnStart;

    private int _inProgressLoadingCount;

    private static ManualLoadObject _sceneBundlesLoader;

    public static ILoader sceneBundlesLoader {
        get { return _sceneBundlesLoader; }
    }

    public static event Action OnStartLoading;

    public void StartLoading() {
        _sceneBundlesLoader = new ManualLoadObject();
        _sceneBundlesLoader.StartLoad();

        _inProgressLoadingCount = _bundleBehaviours.Length;

        // Raised only after the loader is assigned, so listeners can attach to it.
        OnStartLoading.Fire();

        var bm = Singleton<MainViewController>.instance.bundleGameManager;
        var mc = Singleton<MainViewController>.instance.mainLogicController;

        for (var i = 0; i < _bundleBehaviours.Length; i++) {
            // The handler is attached before StartLoading because a behaviour can complete inside
            // that call.
            _bundleBehaviours[i].OnLoadComplete += OnLoadComplete;
            _bundleBehaviours[i].StartLoading(mc, bm);
        }
    }

    private void OnLoadComplete(SceneBundleBehaviour sbb) {
        _inProgressLoadingCount--;

        // Progress is the finished fraction: with 4 behaviours and 1 still loading, (4 - 1) / 4 =
        // 0.75.
        _sceneBundlesLoader.progress = (float)(_bundleBehaviours.Length - _inProgressLoadingCount) / _bundleBehaviours.Length;

        if (_inProgressLoadingCount == 0) {
            _sceneBundlesLoader.SetDone();
        }
    }

    [UsedImplicitly]
    private void Start() {
        if (_loadOnStart) {
            StartLoading();
        }
    }

    [UsedImplicitly]
    void OnDestroy() {
        if(_bundleBehaviours != null)
        {
            foreach (var sceneBundleBehaviour in _bundleBehaviours)
                sceneBundleBehaviour.OnLoadComplete -= OnLoadComplete;
        }

        if(_sceneBundlesLoader != null)
        {
            _sceneBundlesLoader.Dispose();
            _sceneBundlesLoader = null;
        }
    }
}
}
