using UnityEngine;

/// <summary>
/// A singleton made from the prefab in Resources named after the type; without such a prefab the
/// component is made on an empty object.
/// </summary>
public abstract class ResourceSingletonBehaviour<T> : MonoBehaviour where T : ResourceSingletonBehaviour<T> {
    protected static T s_instance;

    public static T instance {
        get {
            if (s_instance == null) {
                var prefab = Resources.Load(typeof(T).Name) as GameObject;
                GameObject go;
                if (prefab != null) {
                    go = Instantiate(prefab);
                    go.name = typeof(T).Name;
                } else {
                    go = new GameObject(typeof(T).Name);
                }
                DontDestroyOnLoad(go);
                if (s_instance == null) {
                    // The prefab had no such component, or there was no prefab.
                    var component = go.GetComponent<T>();
                    s_instance = component != null ? component : go.AddComponent<T>();
                }
            }
            return s_instance;
        }
    }

    protected virtual void Awake() {
        if (s_instance == null) {
            s_instance = (T)this;
        }
    }

    protected virtual void OnDestroy() {
        if (s_instance == this) {
            s_instance = null;
        }
    }
}
