/*
 * Compares objects, lists and dictionaries by value, where two nulls are equal and one null is
 * not. Each collection method first returns true for the same reference and false for a null side
 * or a count mismatch, then checks items through AreEqualObj, so items follow their own Equals.
 * The dictionary-of-arrays comparison passes each pair of arrays to the private order-insensitive
 * list comparison.
 */
using System.Collections.Generic;

/// <summary>
/// Null-safe value comparisons for collections and objects.
/// </summary>
public static class EqualHelper {
    public static bool AreEqualObj(object a, object b) {
        // Also returns true for two nulls.
        if (ReferenceEquals(a, b)) {
            return true;
        }
        if (a == null || b == null) {
            return false;
        }
        return a.Equals(b);
    }

    /// <summary>
    /// Same length and equal items in the same order.
    /// </summary>
    public static bool AreEqual<T>(this IList<T> a, IList<T> b) {
        if (ReferenceEquals(a, b)) {
            return true;
        }
        if (a == null || b == null || a.Count != b.Count) {
            return false;
        }
        for (int i = 0; i < a.Count; i++) {
            if (!AreEqualObj(a[i], b[i])) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same keys with equal values.
    /// </summary>
    public static bool AreEqualDict<TKey, TValue>(IDictionary<TKey, TValue> a, IDictionary<TKey, TValue> b) {
        if (ReferenceEquals(a, b)) {
            return true;
        }
        if (a == null || b == null || a.Count != b.Count) {
            return false;
        }
        foreach (var kv in a) {
            TValue other;
            // A key of a that is absent from b fails, even when a's value is null or default.
            if (!b.TryGetValue(kv.Key, out other) || !AreEqualObj(kv.Value, other)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same keys, and for each key the same items in any order (counting repeats).
    /// </summary>
    public static bool AreEqualIgnoreOrder<TKey, TValue>(IDictionary<TKey, TValue[]> a, IDictionary<TKey, TValue[]> b) {
        if (ReferenceEquals(a, b)) {
            return true;
        }
        if (a == null || b == null || a.Count != b.Count) {
            return false;
        }
        foreach (var kv in a) {
            TValue[] other;
            if (!b.TryGetValue(kv.Key, out other) || !AreEqualIgnoreOrder(kv.Value, other)) {
                return false;
            }
        }
        return true;
    }

    private static bool AreEqualIgnoreOrder<T>(IList<T> a, IList<T> b) {
        if (ReferenceEquals(a, b)) {
            return true;
        }
        if (a == null || b == null || a.Count != b.Count) {
            return false;
        }
        // Works on a copy so matched items can be removed without changing the caller's list.
        // Removing each match makes repeats count: [1,1,2] against [1,2,2] matches the first 1 and
        // removes it, then the second 1 finds no 1 left and the result is false.
        var rest = new List<T>(b);
        foreach (var item in a) {
            int index = rest.FindIndex(x => AreEqualObj(x, item));
            if (index < 0) {
                return false;
            }
            rest.RemoveAt(index);
        }
        return true;
    }
}
