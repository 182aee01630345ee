using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Enum values and their wire names. A member's wire name is its [Description], or its own name
/// when it has none. Parsing ignores case.
/// </summary>
public static class EnumUtils {
    public static string GetDescription(this Enum value) {
        string name = value.ToString();
        FieldInfo field = value.GetType().GetField(name);
        if (field != null) {
            var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            if (attr != null) {
                return attr.Description;
            }
        }
        return name;
    }

    /// <summary>
    /// An unknown description gives default(T), the enum's zero value.
    /// </summary>
    public static T GetValueFromDescription<T>(this string description) {
        if (description != null) {
            string lower = description.ToLowerInvariant();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)) {
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                string wireName = attr != null ? attr.Description : field.Name;
                if (wireName.ToLowerInvariant() == lower) {
                    return (T)field.GetValue(null);
                }
            }
        }
        return default(T);
    }

    /// <summary>
    /// Finds the member whose name matches the string ignoring case.
    /// </summary>
    public static bool TryGetValueByLowerCaseString<T>(string value, out T result) {
        if (value != null && typeof(T).IsEnum) {
            string lower = value.ToLowerInvariant();
            foreach (string name in Enum.GetNames(typeof(T))) {
                if (name.ToLowerInvariant() == lower) {
                    result = (T)Enum.Parse(typeof(T), name);
                    return true;
                }
            }
        }
        result = default(T);
        return false;
    }

    public static T GetValueByLowerCaseString<T>(this string value, T defaultValue) {
        T result;
        return TryGetValueByLowerCaseString(value, out result) ? result : defaultValue;
    }

    public static IEnumerable<T> GetValues<T>() {
        foreach (var v in Enum.GetValues(typeof(T))) {
            yield return (T)v;
        }
    }
}
