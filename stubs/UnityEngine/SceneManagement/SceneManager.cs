// Stand-in for Unity's SceneManager, Scene and LoadSceneMode (UnityEngine.SceneManagement): scenes are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    /// <summary>A loaded placeholder scene: a name and a build index; it holds the objects made while it was active.</summary>
    public struct Scene : IEquatable<Scene> {
        private readonly int _handle;

        internal Scene(int handle) { _handle = handle; }

        internal int handle { get { return _handle; } }
        public string name { get { return SceneManager.NameOf(_handle); } }
        public bool IsValid() { return _handle != 0; }

        public static bool operator ==(Scene a, Scene b) { return a._handle == b._handle; }
        public static bool operator !=(Scene a, Scene b) { return a._handle != b._handle; }
        public bool Equals(Scene other) { return _handle == other._handle; }
        public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
        public override int GetHashCode() { return _handle; }
    }

    public static class SceneManager {
        private static readonly Dictionary<int, string> s_loaded = new Dictionary<int, string>();
        private static int s_nextHandle;
        private static Scene s_active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static string NameOf(int handle) {
            string n;
            return s_loaded.TryGetValue(handle, out n) ? n : null;
        }

        /// <summary>The active scene; before any load, an untitled first scene.</summary>
        public static Scene GetActiveScene() {
            if (!s_active.IsValid()) { s_active = NewScene(string.Empty); }
            return s_active;
        }

        /// <summary>Loads on the next frame, as Unity: Single mode destroys the root objects not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// Unity logs an error and loads nothing when the name is not in the build settings; here
        /// any name, even an unknown one, makes a new empty scene.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.Post(() => Load(sceneName, mode)); }

        private static void Load(string sceneName, LoadSceneMode mode) {
            if (mode == LoadSceneMode.Single) {
                foreach (var handle in new List<int>(s_loaded.Keys)) { Unload(new Scene(handle)); }
            }
            var scene = NewScene(sceneName);
            if (mode == LoadSceneMode.Single) {
                // Unity raises SceneManager.activeSceneChanged here and sceneUnloaded for each
                // removed scene; this stub has neither event and changes the active scene
                // silently.
                s_active = scene;
            }
            var loaded = sceneLoaded;
            if (loaded != null) { loaded(scene, mode); }
        }

        private static void Unload(Scene scene) {
            foreach (var go in EngineHost.AllGameObjects()) {
                if (go._scene == scene && go.transform.parent == null && !go._dontDestroyOnLoad) { go.DestroyNow(); }
            }
            s_loaded.Remove(scene.handle);
        }

        private static Scene NewScene(string sceneName) {
            var scene = new Scene(++s_nextHandle);
            s_loaded[scene.handle] = sceneName;
            return scene;
        }

        internal static void ResetScenes() {
            s_loaded.Clear();
            s_active = default(Scene);
        }
    }
}
