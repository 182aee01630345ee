using System;
using System.Collections.Generic;

/// <summary>
/// A lock held by several owners at once, each under its own key; it is free only when no key
/// holds it. OnLocked fires when the first key takes it, OnUnlocked when the last key leaves.
/// </summary>
public class MultipleLock {
    private readonly HashSet<string> _keys = new HashSet<string>();

    public event Action OnLocked;
    public event Action OnUnlocked;

    public bool isLocked {
        get { return _keys.Count > 0; }
    }

    /// <param name="checkKey">Logs an error if the key already holds the lock.</param>
    public void Lock(string key, bool checkKey = false) {
        bool wasLocked = isLocked;
        bool added = _keys.Add(key);
        if (checkKey) {
            DebugUtils.Assert(added, "[MultipleLock] already locked by: " + key);
        }
        if (!wasLocked && isLocked) {
            OnLocked.Fire();
        }
    }

    /// <param name="checkKey">Logs an error if the key does not hold the lock.</param>
    public void Unlock(string key, bool checkKey = false) {
        bool removed = _keys.Remove(key);
        if (checkKey) {
            DebugUtils.Assert(removed, "[MultipleLock] not locked by: " + key);
        }
        if (removed && !isLocked) {
            OnUnlocked.Fire();
        }
    }
}
