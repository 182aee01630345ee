/*
 * Wraps an engine scene load as a loader: StartLoad subscribes to the scene-loaded event and then
 * asks the engine for the named scene, and the handler finishes on a name match.
 */
using System;
using UnityEngine.SceneManagement;

namespace NorleTia.Loading
{
    /// <summary>
    /// Loads a scene by name and finishes when the engine reports that scene loaded.
    /// </summary>
    public class SceneLoader : ILoader
    {
        private readonly string _sceneName;
        private readonly LoadSceneMode _mode;
        /// <summary>
        /// Lets Dispose and the handler unsubscribe at most once.
        /// </summary>
        private bool _subscribed;

        public SceneLoader(string sceneName, float progressWeightMultiplier = 1f, LoadSceneMode mode = LoadSceneMode.Single)
        {
            _sceneName = sceneName;
            _mode = mode;
            this.progressWeightMultiplier = progressWeightMultiplier;
        }

        public event Action<ILoader> OnLoaded;

        public bool isDone { get; private set; }

        public float progress
        {
            // Jumps from 0 to 1; no partial progress is reported while the scene loads.
            get { return isDone ? 1f : 0f; }
        }

        public float progressWeightMultiplier { get; private set; }

        public void StartLoad()
        {
            // Subscribed first in case the scene is reported loaded inside LoadScene.
            SceneManager.sceneLoaded += SceneLoadedHandler;
            _subscribed = true;
            SceneManager.LoadScene(_sceneName, _mode);
        }

        public void Dispose()
        {
            Unsubscribe();
        }

        private void SceneLoadedHandler(Scene scene, LoadSceneMode mode)
        {
            // Matches by name only: any loaded scene with this name finishes the loader, and other
            // scenes leave it waiting.
            if (scene.name != _sceneName)
            {
                return;
            }
            // Unsubscribes before raising OnLoaded, so a later load of the same scene does not
            // fire this loader again.
            Unsubscribe();
            isDone = true;
            OnLoaded.Fire(this);
        }

        private void Unsubscribe()
        {
            if (_subscribed)
            {
                SceneManager.sceneLoaded -= SceneLoadedHandler;
                _subscribed = false;
            }
        }
    }
}
