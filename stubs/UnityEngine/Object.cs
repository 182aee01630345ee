// Stand-in for Unity's Object (UnityEngine): name, instance id, Destroy/Instantiate, and the null comparison of destroyed objects.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        private static int s_nextId;
        private readonly int _instanceId;
        private string _name;
        internal bool _destroyed;
        internal bool _destroyScheduled;

        public Object() {
            _instanceId = System.Threading.Interlocked.Increment(ref s_nextId);
        }

        /// <summary>
        /// In this stub the name stays readable and writable after the object is destroyed, whereas
        /// Unity throws a MissingReferenceException when a destroyed object is accessed.
        /// </summary>
        public virtual string name {
            get { return _name; }
            set { _name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public override int GetHashCode() { return _instanceId; }

        public override bool Equals(object other) {
            var o = other as Object;
            if (o == null && other != null) { return false; }
            return CompareObjects(this, o);
        }

        public override string ToString() {
            return (_destroyed ? "null" : name) + " (" + GetType().FullName + ")";
        }

        private static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }

        private static bool CompareObjects(Object a, Object b) {
            bool aAlive = IsAlive(a), bAlive = IsAlive(b);
            if (!aAlive && !bAlive) { return true; }
            if (!aAlive || !bAlive) { return false; }
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return CompareObjects(a, b); }
        public static bool operator !=(Object a, Object b) { return !CompareObjects(a, b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }

        /// <summary>Destroys at the end of the current frame, as Unity does.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) {
            if (!IsAlive(obj)) { return; }
            EngineHost.ScheduleDestroy(obj, t);
        }

        /// <summary>Does the destruction; GameObject and Component add their messages.</summary>
        internal virtual void DestroyNow() { _destroyed = true; }

        public static void DontDestroyOnLoad(Object target) {
            var go = target as GameObject;
            if (go == null && target is Component) { go = ((Component)target).gameObject; }
            // This stub marks the root of any object it is given, while Unity applies
            // DontDestroyOnLoad only to root GameObjects (or components on them) and just logs a
            // warning for a child.
            if (go != null) { go.transform.root.gameObject._dontDestroyOnLoad = true; }
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) {
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            var found = FindObjectsOfType(typeof(T));
            var result = new T[found.Length];
            for (int i = 0; i < found.Length; i++) { result[i] = (T)found[i]; }
            return result;
        }

        /// <summary>Active objects and their enabled-or-not components of the given type.</summary>
        public static Object[] FindObjectsOfType(Type type) {
            var result = new List<Object>();
            foreach (var go in EngineHost.AllGameObjects()) {
                if (!go.activeInHierarchy) { continue; }
                if (type.IsInstanceOfType(go)) { result.Add(go); continue; }
                foreach (var c in go.ComponentsList) {
                    if (type.IsInstanceOfType(c)) { result.Add(c); }
                }
            }
            return result.ToArray();
        }
    }

    [Flags]
    public enum HideFlags {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }
}
