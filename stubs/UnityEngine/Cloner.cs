// Stand-in helper for Unity's Instantiate (UnityEngine): deep-copies a GameObject hierarchy, its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    internal static class Cloner {
        private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MAX_DEPTH = 10;

        private sealed class RefComparer : IEqualityComparer<Object> {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation) {
            if (ReferenceEquals(original, null) || original._destroyed) {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>(new RefComparer());
            var so = original as ScriptableObject;
            if (so != null) {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                copy.Awaken();
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map)) {
                if (pair.Key is Component && !(pair.Key is Transform)) { CopyFields(pair.Key, pair.Value, map); }
            }
            var t = root.transform;
            if (parent != null) { t.SetParent(parent, worldSpace); }
            if (position.HasValue) { t.position = position.Value; }
            if (rotation.HasValue) { t.rotation = rotation.Value; }
            if (root.activeInHierarchy) { Lifecycle.PropagateActive(root, true); }
            return original is GameObject ? root : map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
            var go = new GameObject(src.name, src.activeSelf);
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            var st = src.transform;
            var t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (var c in src.ComponentsList.ToArray()) {
                if (c is Transform || c._destroyed) { continue; }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                var b = c as Behaviour;
                if (b != null) { ((Behaviour)copy).SetEnabledRaw(b.enabled); }
                map[c] = copy;
            }
            foreach (var child in st.ChildrenSnapshot()) {
                CloneTree(child.gameObject, map).transform.LinkParent(t);
            }
            return go;
        }

        /// <summary>Copies the fields Unity serializes (public or [SerializeField], and auto-property values).</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0) {
            for (var type = src.GetType(); type != null && !IsEngineBase(type); type = type.BaseType) {
                foreach (var f in type.GetFields(FIELDS)) {
                    if (!IsSerialized(f)) { continue; }
                    object value;
                    if (TryCopyValue(f.GetValue(src), f.FieldType, map, depth, out value)) { f.SetValue(dst, value); }
                }
            }
        }

        private static bool IsEngineBase(Type t) {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        internal static bool IsSerialized(FieldInfo f) {
            if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) { return false; }
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { return false; }
            // Here a [SerializeField] readonly field is copied too, while Unity serializes no
            // readonly field.
            if (f.IsDefined(typeof(SerializeField), true)) { return true; }
            // Auto-property backing fields are copied here as well, so a clone keeps such property
            // values; Unity serializes no properties, so in Unity these values return to their
            // constructor or initializer defaults.
            if (f.Name.EndsWith("k__BackingField", StringComparison.Ordinal)) { return true; }
            return f.IsPublic && !f.IsInitOnly;
        }

        private static bool TryCopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, out object result) {
            result = v;
            // A null reference stays null in the copy here; Unity's serializer gives a null field
            // of a [Serializable] class type a fresh instance instead.
            if (v == null) { return true; }
            var uo = v as Object;
            if (uo != null) {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) { result = mapped; }
                return true;
            }
            var type = v.GetType();
            if (type.IsValueType || v is string) { return true; }
            if (depth >= MAX_DEPTH) { return false; }
            var array = v as Array;
            if (array != null) {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) {
                    object e;
                    if (TryCopyValue(array.GetValue(i), type.GetElementType(), map, depth + 1, out e)) { copy.SetValue(e, i); }
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) {
                    object e;
                    list.Add(TryCopyValue(item, type.GetGenericArguments()[0], map, depth + 1, out e) ? e : null);
                }
                result = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(v, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
