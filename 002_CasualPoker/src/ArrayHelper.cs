using System.Collections.Generic;

/// <summary>
/// Array and list helpers; most are extension methods.
/// </summary>
public static class ArrayHelper {
    public static bool Exists<T>(this IList<T> array, T value) {
        if (array == null) {
            return false;
        }
        var comparer = EqualityComparer<T>.Default;
        for (int i = 0; i < array.Count; i++) {
            if (comparer.Equals(array[i], value)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The index wraps around both ways: with 3 items, index 4 gives item 1 and index -1 gives item 2.
    /// </summary>
    public static T GetCircleValue<T>(IList<T> array, int index) {
        int count = array.Count;
        int i = index % count;
        if (i < 0) {
            i += count;
        }
        return array[i];
    }

    /// <summary>
    /// The item at index, or default(T) when the list is null or the index is out of range.
    /// </summary>
    public static T GetValueSave<T>(this IList<T> list, int index) {
        if (list == null || index < 0 || index >= list.Count) {
            return default(T);
        }
        return list[index];
    }

    public static bool IsNullOrEmpty<T>(this IList<T> list) {
        return list == null || list.Count == 0;
    }

    public static bool NullOrEmpty<T>(this IList<T> list) {
        return IsNullOrEmpty(list);
    }

    /// <summary>
    /// A new list with the same items (the items themselves are not copied).
    /// </summary>
    public static List<T> CloneList<T>(this IList<T> list) {
        return list == null ? null : new List<T>(list);
    }

    /// <summary>
    /// A random item, chosen with the engine's Random.
    /// </summary>
    public static T GetRandomElement<T>(this IList<T> list) {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Removes the first item equal to value; the other items keep their order.
    /// </summary>
    public static bool Remove<T>(this Queue<T> queue, T value) {
        var comparer = EqualityComparer<T>.Default;
        bool removed = false;
        int count = queue.Count;
        for (int i = 0; i < count; i++) {
            T item = queue.Dequeue();
            if (!removed && comparer.Equals(item, value)) {
                removed = true;
            } else {
                queue.Enqueue(item);
            }
        }
        return removed;
    }
}
