using UnityEngine;

/// <summary>
/// One component of type T for the whole program. The first access creates it on a hidden object
/// that survives scene loads; while the application quits no new instance is made and instance
/// may be null.
/// </summary>
public abstract class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T> {
    protected static T s_instance;

    /// <summary>
    /// Set once the application has started quitting.
    /// </summary>
    public static bool appQuitting { get; private set; }

    public static T instance {
        get {
            if (s_instance == null && !appQuitting) {
                var go = new GameObject(typeof(T).Name);
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                // Awake of the new component registers it as the instance.
                go.AddComponent<T>();
            }
            return s_instance;
        }
    }

    protected virtual void Awake() {
        if (s_instance != null && s_instance != this) {
            Debug.LogWarning("[SingletonBehaviour] second instance of " + typeof(T).Name + " is destroyed");
            Destroy(gameObject);
            return;
        }
        s_instance = (T)this;
    }

    protected virtual void OnApplicationQuit() {
        appQuitting = true;
    }

    protected virtual void OnDestroy() {
        if (s_instance == this) {
            s_instance = null;
        }
    }
}
