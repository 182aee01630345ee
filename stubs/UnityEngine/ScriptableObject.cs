// Stand-in for Unity's ScriptableObject (UnityEngine): a data object with Awake/OnEnable messages; assets come from Resources.
using System;

namespace UnityEngine {
    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type) {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = string.Empty;
            so.Awaken();
            return so;
        }

        /// <summary>Awake and OnEnable, as Unity sends when an instance is made or loaded.</summary>
        internal void Awaken() {
            Lifecycle.Call(this, "Awake");
            Lifecycle.Call(this, "OnEnable");
        }

        internal override void DestroyNow() {
            Lifecycle.Call(this, "OnDisable");
            Lifecycle.Call(this, "OnDestroy");
            base.DestroyNow();
        }
    }
}
