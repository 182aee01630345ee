// Stand-in helper for Unity's script messages (UnityEngine): finds Awake/Start/Update... by reflection and walks hierarchies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    internal static class Lifecycle {
        private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, bool), MethodInfo> s_cache = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>The message method of that name (no parameters, or one for value messages), on the type or a base.</summary>
        internal static MethodInfo Find(Type type, string name, bool withArg) {
            var key = (type, name, withArg);
            MethodInfo found;
            lock (s_cache) {
                if (s_cache.TryGetValue(key, out found)) { return found; }
            }
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) {
                foreach (var m in t.GetMethods(FLAGS)) {
                    if (m.Name != name || m.IsGenericMethodDefinition) { continue; }
                    var count = m.GetParameters().Length;
                    if (count == 0 || (withArg && count == 1)) { found = m; break; }
                }
                if (found != null) { break; }
            }
            lock (s_cache) { s_cache[key] = found; }
            return found;
        }

        /// <summary>Calls a message; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(Object mb, string name, params object[] args) {
            var m = Find(mb.GetType(), name, args.Length > 0);
            if (m == null) { return; }
            Invoke(mb, m, args);
        }

        internal static bool Send(MonoBehaviour mb, string name, object value) {
            var m = Find(mb.GetType(), name, true);
            if (m == null) { return false; }
            Invoke(mb, m, new[] { value });
            return true;
        }

        private static void Invoke(Object mb, MethodInfo m, object[] args) {
            var pars = m.GetParameters();
            object[] callArgs = pars.Length == 0 ? null : new object[pars.Length];
            for (int i = 0; i < pars.Length; i++) { callArgs[i] = i < args.Length ? args[i] : null; }
            object result;
            try {
                result = m.Invoke(mb, callArgs);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e, mb);
                return;
            } catch (ArgumentException e) {
                Debug.LogException(e, mb);
                return;
            }
            var routine = result as IEnumerator;
            var behaviour = mb as MonoBehaviour;
            if (routine != null && behaviour != null && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy) {
                behaviour.StartCoroutine(routine);
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable through a hierarchy whose active state changed.</summary>
        internal static void PropagateActive(GameObject go, bool active) {
            if (go._destroyed) { return; }
            foreach (var c in go.ComponentsList.ToArray()) {
                if (c._destroyed) { continue; }
                if (active) {
                    if (!go.activeInHierarchy) { return; }
                    c.OnActivated();
                } else {
                    c.OnDeactivated();
                }
            }
            var t = go.transform;
            foreach (var child in t.ChildrenSnapshot()) {
                if (child.gameObject.activeSelf) { PropagateActive(child.gameObject, active); }
            }
        }

        /// <summary>OnDestroy for every component below and including go, then marks all destroyed.</summary>
        internal static void DestroyTree(GameObject go) {
            foreach (var child in go.transform.ChildrenSnapshot()) { DestroyTree(child.gameObject); }
            foreach (var c in go.ComponentsList.ToArray()) {
                if (c._destroyed) { continue; }
                c.OnDestroyed();
                c._destroyed = true;
                var mb = c as MonoBehaviour;
                if (mb != null) { EngineHost.Unregister(mb); }
            }
            go.MarkDestroyed();
        }
    }
}
