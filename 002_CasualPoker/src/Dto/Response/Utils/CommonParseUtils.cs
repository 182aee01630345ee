using System;
using TinyJSON;

namespace CasualPoker.Dto.Response.Utils
{
    /// <summary>
    /// Reading values out of TinyJSON trees. The As* conversions need a value (a missing one
    /// throws); the *Save getters tolerate a missing object, key or JSON null and give the type's
    /// default instead. Enums are read from their wire name (the member's Description, or its name,
    /// ignoring case) or from their number; an unknown name gives the enum's zero value.
    /// </summary>
    public static class CommonParseUtils
    {
        /// <summary>
        /// A number, or a string holding one.
        /// </summary>
        public static int AsInt(this Variant json)
        {
            if (json == null)
            {
                throw new ArgumentNullException("json", "no value to read as int");
            }
            return json;
        }

        /// <summary>
        /// true/false, a number (non-zero is true) or the text "true"/"false".
        /// </summary>
        public static bool AsBoolean(this Variant json)
        {
            if (json == null)
            {
                throw new ArgumentNullException("json", "no value to read as bool");
            }
            if (json is ProxyNumber)
            {
                double number = json;
                return number != 0;
            }
            return json;
        }

        public static T AsEnum<T>(this Variant json)
        {
            if (json == null)
            {
                throw new ArgumentNullException("json", "no value to read as " + typeof(T).Name);
            }
            if (json is ProxyNumber)
            {
                long number = json;
                return (T)Enum.ToObject(typeof(T), number);
            }
            return json.ToString().GetValueFromDescription<T>();
        }

        /// <summary>
        /// The value under key, or null when the object is null or has no such key.
        /// </summary>
        public static Variant GetSave(this ProxyObject json, string key)
        {
            Variant value;
            if (json != null && json.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// The value under key converted to T, or default(T) when it is missing or JSON null.
        /// </summary>
        public static T GetValueSave<T>(this ProxyObject json, string key)
        {
            Variant value = GetSave(json, key);
            if (value == null)
            {
                return default(T);
            }
            return ConvertTo<T>(value);
        }

        /// <summary>
        /// The value under key converted to T, or null when it is missing or JSON null, so a
        /// value that was not sent can be told from zero.
        /// </summary>
        public static T? GetOptionalValue<T>(this ProxyObject json, string key) where T : struct
        {
            Variant value = GetSave(json, key);
            if (value == null)
            {
                return null;
            }
            return ConvertTo<T>(value);
        }

        /// <summary>
        /// Every element converted to T; a null array gives an empty one.
        /// </summary>
        public static T[] ToArr<T>(this ProxyArray json)
        {
            if (json == null)
            {
                return new T[0];
            }
            var result = new T[json.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = ConvertTo<T>(json[i]);
            }
            return result;
        }

        private static T ConvertTo<T>(Variant value)
        {
            Type type = typeof(T);
            if (value == null)
            {
                return default(T);
            }
            if (type == typeof(string))
            {
                return (T)(object)value.ToString();
            }
            if (type.IsEnum)
            {
                return AsEnum<T>(value);
            }
            if (type == typeof(bool))
            {
                return (T)(object)AsBoolean(value);
            }
            if (type == typeof(int))
            {
                int v = value;
                return (T)(object)v;
            }
            if (type == typeof(long))
            {
                long v = value;
                return (T)(object)v;
            }
            if (type == typeof(float))
            {
                float v = value;
                return (T)(object)v;
            }
            if (type == typeof(double))
            {
                double v = value;
                return (T)(object)v;
            }
            if (typeof(Variant).IsAssignableFrom(type))
            {
                return (T)(object)value;
            }
            return value.Make<T>();
        }
    }
}
