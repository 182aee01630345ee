// The host's stand-in for scene and prefab data: the serialized fields that Unity would fill from a scene or prefab are set to blank objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using CasualPoker.Audio;
using CasualPoker.View.Permanent;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Launcher
{
    public static class Placeholders
    {
        private static readonly Assembly GAME = typeof(PermanentViewManager).Assembly;

        private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// The permanent view (the prefab PermanentViewManager in Unity's Resources) with blank parts, made before
        /// its first use so that PermanentViewManager.instance finds it.
        /// </summary>
        public static PermanentViewManager CreatePermanentView()
        {
            var go = new GameObject("PermanentViewManager");
            go.SetActive(false);
            var view = go.AddComponent<PermanentViewManager>();
            Fill(view);
            // The tutor's config, a text asset of the prefab in Unity.
            SetField(view.tutorController, "_config", Resources.Load<TextAsset>("TutorConfig"));
            // The prefab's sounds, blank as any missing art: each channel has a blank clip, named after its tag, for each
            // event tag, so that MainViewController starts the audio controller and every sound the game plays is found.
            var clips = new List<AudioClipTag>();
            foreach (EEventTag tag in Enum.GetValues(typeof(EEventTag)))
            {
                if (tag != EEventTag.Unknown)
                    clips.Add(new AudioClipTag { tag = tag, clip = new AudioClip { name = tag.ToString() } });
            }
            foreach (EChannel channel in Enum.GetValues(typeof(EChannel)))
                view.audioContainer.content.Add(new AudioChannelTag { channel = channel, audioSourceTags = clips });
            Object.DontDestroyOnLoad(go);
            go.SetActive(true);
            return view;
        }

        /// <summary>How deep blank components get blank parts of their own.</summary>
        private const int MAX_DEPTH = 7;

        /// <summary>
        /// Sets each null serialized field of the component as a scene would: a GameObject or a component of the
        /// game to a blank child object (its own fields filled the same way), a string to "", an array or list
        /// to an empty one, a plain serializable class to a new instance.
        /// </summary>
        public static void Fill(Component component)
        {
            Fill(component, 0);
        }

        private static void Fill(Component component, int depth)
        {
            Fill(component, typeof(MonoBehaviour), component.transform, depth);
        }

        private static void Fill(Object target, Type baseType, Transform parent, int depth)
        {
            for (Type t = target.GetType(); t != null && t != baseType; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(FIELDS))
                {
                    if (!IsSerialized(f) || f.GetValue(target) != null)
                        continue;
                    object blank = Blank(f.FieldType, f.Name, parent, depth);
                    if (blank != null)
                        f.SetValue(target, blank);
                }
            }
        }

        private static object Blank(Type type, string name, Transform parent, int depth)
        {
            if (type == typeof(string))
                return string.Empty;
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type) && type.IsAbstract)
                type = Concrete(type);
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && depth < MAX_DEPTH)
            {
                var go = new GameObject(name);
                go.SetActive(false);
                go.transform.SetParent(parent, false);
                var c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (type.Assembly == GAME)
                    Fill(c, depth + 1);
                go.SetActive(true);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                Fill(so, typeof(ScriptableObject), parent, depth + 1);
                return so;
            }
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                return Activator.CreateInstance(type);
            if (type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                && type.IsDefined(typeof(SerializableAttribute), false))
                return Activator.CreateInstance(type);
            return null;
        }

        private static void SetField(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, FIELDS);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>The first concrete type of the abstract one's assembly that derives from it (a blank of any kind will do).</summary>
        private static Type Concrete(Type type)
        {
            foreach (Type t in type.Assembly.GetTypes())
            {
                if (!t.IsAbstract && !t.IsGenericTypeDefinition && type.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    return t;
            }
            return type;
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }
    }
}
