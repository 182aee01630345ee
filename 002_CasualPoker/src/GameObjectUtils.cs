using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Hierarchy helpers: making children from prefabs, clearing children, layers, lookups.
/// </summary>
public static class GameObjectUtils {
    /// <summary>
    /// Instantiates prefab under parent. isFix resets the child's local position, rotation and
    /// scale; instantiateStayWorld keeps the prefab's world placement when parenting.
    /// </summary>
    public static T AddChildSimple<T>(this Transform capsGridTransform, T prefab, bool isFix = true, bool instantiateStayWorld = false) where T : Component {
        T child = Object.Instantiate(prefab, capsGridTransform, instantiateStayWorld);
        if (isFix) {
            ResetLocal(child.transform);
        }
        return child;
    }

    /// <summary>
    /// Instantiates prefab under parent; setLayerRecursive gives the new objects the parent's layer.
    /// </summary>
    public static T AddChild<T>(this GameObject parent, T prefab, bool resetTransform = true, bool setLayerRecursive = true) where T : Component {
        T child = Object.Instantiate(prefab, parent.transform, false);
        if (resetTransform) {
            ResetLocal(child.transform);
        }
        if (setLayerRecursive) {
            SetLayerRecursively(child.transform, parent.layer);
        }
        return child;
    }

    /// <summary>
    /// Moves t under parent. resetTransform resets its local placement, otherwise its world
    /// placement is kept; setLayerRecursive gives it the parent's layer.
    /// </summary>
    public static void AddTo(Transform t, GameObject parent, bool resetTransform, bool setLayerRecursive = false) {
        t.SetParent(parent.transform, !resetTransform);
        if (resetTransform) {
            ResetLocal(t);
        }
        if (setLayerRecursive) {
            SetLayerRecursively(t, parent.layer);
        }
    }

    /// <summary>
    /// Detaches and destroys every child, so the parent is empty at once.
    /// </summary>
    public static void ClearChildren(this Transform t) {
        var children = new List<Transform>(t.childCount);
        for (int i = 0; i < t.childCount; i++) {
            children.Add(t.GetChild(i));
        }
        foreach (var child in children) {
            child.SetParent(null);
            Object.Destroy(child.gameObject);
        }
    }

    public static void ClearChildren(this GameObject go) {
        ClearChildren(go.transform);
    }

    public static void SetLayerRecursively(this Transform t, int layer) {
        t.gameObject.layer = layer;
        for (int i = 0; i < t.childCount; i++) {
            SetLayerRecursively(t.GetChild(i), layer);
        }
    }

    /// <summary>
    /// Keeps the object when a new scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(this GameObject go) {
        Object.DontDestroyOnLoad(go);
    }

    /// <summary>
    /// Names from the root down, e.g. "UI Root/Panel/Button".
    /// </summary>
    public static string GetHierarchyPath(this GameObject go) {
        var names = new List<string>();
        for (Transform t = go.transform; t != null; t = t.parent) {
            names.Add(t.name);
        }
        names.Reverse();
        var sb = new StringBuilder();
        for (int i = 0; i < names.Count; i++) {
            if (i > 0) {
                sb.Append('/');
            }
            sb.Append(names[i]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// The T on the object with that tag; null when there is no such object or component.
    /// </summary>
    public static T GetObjectWithTag<T>(string tag) where T : Component {
        GameObject go = GameObject.FindGameObjectWithTag(tag);
        return go != null ? go.GetComponent<T>() : null;
    }

    /// <summary>
    /// The first T on t or one of its parents.
    /// </summary>
    public static T FindComponentInParents<T>(Transform t) where T : Component {
        for (; t != null; t = t.parent) {
            T c = t.GetComponent<T>();
            if (c != null) {
                return c;
            }
        }
        return null;
    }

    private static void ResetLocal(Transform t) {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
