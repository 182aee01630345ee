// Stand-in for Unity's GameObject (UnityEngine): hierarchy, active state and components; nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public sealed class GameObject : Object {
        private readonly List<Component> _components = new List<Component>();
        private readonly Transform _transform;
        private bool _activeSelf = true;
        internal bool _dontDestroyOnLoad;
        internal Scene _scene;

        public GameObject(string name) : this(name, true) { }

        /// <summary>Instantiate makes its copies with the original's activeSelf; their scripts wake once the whole clone is built.</summary>
        internal GameObject(string name, bool activeSelf) {
            this.name = name;
            _activeSelf = activeSelf;
            _scene = SceneManager.GetActiveScene();
            _transform = new Transform();
            _transform.Attach(this);
            _components.Add(_transform);
            EngineHost.Register(this);
        }

        internal List<Component> ComponentsList { get { return _components; } }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity reports an error when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is accepted as the layer here, while Unity only allows 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public Scene scene { get { return _scene; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy {
            get {
                if (_destroyed || !_activeSelf) { return false; }
                var p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value) {
            if (_activeSelf == value) { return; }
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) { Lifecycle.PropagateActive(this, now); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
                    if (t != null && typeof(Component).IsAssignableFrom(t) && GetComponent(t) == null) { AddComponent(t); }
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            if (activeInHierarchy) { c.OnActivated(); }
            return c;
        }

        internal void AttachComponent(Component c) {
            c.Attach(this);
            _components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null) { EngineHost.Register(mb); }
        }

        internal void RemoveComponent(Component c) { _components.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) {
            foreach (var c in _components) {
                if (!c._destroyed && type.IsInstanceOfType(c)) { return c; }
            }
            return null;
        }

        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

        public Component[] GetComponents(Type type) {
            var list = new List<Component>();
            CollectOwn(type, list);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive) {
            var list = new List<Component>();
            CollectChildren(type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
            var list = new List<Component>();
            CollectChildren(type, includeInactive, list, false);
            return list.ToArray();
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type) {
            var comps = GetComponentsInParent(type, false);
            return comps.Length > 0 ? comps[0] : null;
        }

        private Component[] GetComponentsInParent(Type type, bool includeInactive) {
            var list = new List<Component>();
            for (var t = _transform; t != null; t = t.parent) {
                if (includeInactive || t.gameObject.activeInHierarchy) { t.gameObject.CollectOwn(type, list); }
            }
            return list.ToArray();
        }

        private void CollectOwn(Type type, List<Component> list) {
            foreach (var c in _components) {
                if (!c._destroyed && type.IsInstanceOfType(c)) { list.Add(c); }
            }
        }

        private bool CollectChildren(Type type, bool includeInactive, List<Component> list, bool firstOnly) {
            if (!includeInactive && !activeInHierarchy) { return false; }
            CollectOwn(type, list);
            if (firstOnly && list.Count > 0) { return true; }
            for (int i = 0; i < _transform.childCount; i++) {
                if (_transform.GetChild(i).gameObject.CollectChildren(type, includeInactive, list, firstOnly)) { return true; }
            }
            return false;
        }

        private static T[] Cast<T>(Component[] comps) {
            var result = new T[comps.Length];
            for (int i = 0; i < comps.Length; i++) { result[i] = (T)(object)comps[i]; }
            return result;
        }

        /// <summary>Calls the method of that name (no parameter, or one taking value) on every script of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            bool received = false;
            foreach (var c in _components.ToArray()) {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb._destroyed) { received |= Lifecycle.Send(mb, methodName, value); }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal override void DestroyNow() {
            if (_destroyed) { return; }
            if (activeInHierarchy) { Lifecycle.PropagateActive(this, false); }
            Lifecycle.DestroyTree(this);
            if (_transform.parent != null) { _transform.parent.RemoveChild(_transform); }
        }

        internal void MarkDestroyed() {
            _destroyed = true;
            EngineHost.Unregister(this);
        }

        /// <summary>The first active object of that name, or of that path ("a/b").</summary>
        public static GameObject Find(string name) {
            if (name == null) { return null; }
            var trimmed = name.TrimStart('/');
            var slash = trimmed.IndexOf('/');
            var first = slash < 0 ? trimmed : trimmed.Substring(0, slash);
            foreach (var go in EngineHost.AllGameObjects()) {
                if (!go.activeInHierarchy) { continue; }
                if (slash < 0) {
                    if (go.name == first && (!name.StartsWith("/") || go._transform.parent == null)) { return go; }
                } else if (go.name == first && (!name.StartsWith("/") || go._transform.parent == null)) {
                    var t = go._transform.Find(trimmed.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that was never defined finds nothing here and gives null, while Unity throws an
        /// exception for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        private static GameObject[] FindGameObjectsWithTag(string tag) {
            var list = new List<GameObject>();
            foreach (var go in EngineHost.AllGameObjects()) {
                if (go.activeInHierarchy && go.tag == tag) { list.Add(go); }
            }
            return list.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
