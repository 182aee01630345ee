// Stand-in for Unity's Resources (UnityEngine): loads text assets and ScriptableObjects (*.asset.json) from a resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    public static class Resources {
        /// <summary>Environment variable naming the folder; default &lt;AppContext.BaseDirectory&gt;/Resources.</summary>
        public const string PATH_ENV = "CASUALPOKER_RESOURCES";

        private static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        internal static string folder {
            get {
                var path = Environment.GetEnvironmentVariable(PATH_ENV);
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Resources") : path;
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// &lt;path&gt;.asset.json gives a ScriptableObject, &lt;path&gt;.txt/.json/.bytes a TextAsset; a GameObject asked
        /// for by type with no file is a blank placeholder; anything else missing is null, as in Unity.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) {
            var key = folder + "|" + path + "|" + systemTypeInstance.FullName;
            Object cached;
            if (s_loaded.TryGetValue(key, out cached) && cached != null) { return cached; }
            var loaded = LoadNew(path, systemTypeInstance);
            if (loaded != null) { s_loaded[key] = loaded; }
            return loaded;
        }

        private static Object LoadNew(string path, Type type) {
            var basePath = Path.Combine(folder, path);
            var assetFile = basePath + ".asset.json";
            if (File.Exists(assetFile) && (type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type))) {
                var so = LoadScriptableObject(assetFile, Path.GetFileName(path));
                if (so != null && type.IsInstanceOfType(so)) { return so; }
            }
            if (type.IsAssignableFrom(typeof(TextAsset))) {
                foreach (var ext in s_textExtensions) {
                    if (File.Exists(basePath + ext)) {
                        return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = Path.GetFileName(path) };
                    }
                }
            }
            // Unity's Resources.Load returns null for a GameObject that has no asset at the path;
            // this stub instead returns a new empty GameObject named after the last part of the
            // path and passes it to EngineHost.Unregister.
            if (type == typeof(GameObject)) {
                var placeholder = new GameObject(Path.GetFileName(path));
                EngineHost.Unregister(placeholder);
                return placeholder;
            }
            return null;
        }

        /// <summary>Forgets every loaded asset (EngineHost.Reset).</summary>
        internal static void ClearCache() { s_loaded.Clear(); }

        /// <summary>A type by full name (or short name) in the loaded assemblies.</summary>
        internal static Type FindType(string name) {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
                var t = asm.GetType(name, false);
                if (t != null) { return t; }
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types) {
                    if (t != null && t.Name == name) { return t; }
                }
            }
            return null;
        }

        /// <summary>{"type": "Full.Name", "fields": {...}}: public and [SerializeField] fields filled from "fields".</summary>
        private static ScriptableObject LoadScriptableObject(string file, string name) {
            var root = JObject.Parse(File.ReadAllText(file));
            var typeName = (string)root["type"];
            var type = typeName == null ? null : FindType(typeName);
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type)) {
                Debug.LogError("[Resources] " + file + ": no ScriptableObject type '" + typeName + "'");
                return null;
            }
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = name;
            var fields = root["fields"] as JObject;
            if (fields != null) { FillFields(so, fields); }
            so.Awaken();
            return so;
        }

        private static readonly JsonSerializer s_serializer = JsonSerializer.Create(new JsonSerializerSettings {
            ContractResolver = new UnityFieldsResolver()
        });

        private static void FillFields(object target, JObject fields) {
            for (var t = target.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType) {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    JToken token;
                    if (!Cloner.IsSerialized(f) || !fields.TryGetValue(f.Name, out token)) { continue; }
                    f.SetValue(target, token.ToObject(f.FieldType, s_serializer));
                }
            }
        }

        /// <summary>Reads nested objects the way Unity serializes them: public and [SerializeField] fields.</summary>
        private sealed class UnityFieldsResolver : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
                var members = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Unity keeps references to other assets in serialized fields, but here
                        // any field whose type is a UnityEngine.Object is left out of nested
                        // objects, so such fields keep their default values.
                        if (Cloner.IsSerialized(f) && !typeof(Object).IsAssignableFrom(f.FieldType)) { members.Add(f); }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }
    }
}
