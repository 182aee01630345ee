using System;
using System.Collections.Generic;

/// <summary>
/// Delayed and repeating calls counted on the engine frame loop (EventDispatcher.OnUpdate) in
/// game time. A callback is identified by its delegate: Remove cancels every entry of it.
/// </summary>
public class Timer : Singleton<Timer> {
    private class Entry {
        public Action callback;
        public float period;
        public float timeLeft;
        public int repeatsLeft; // -1: repeats until removed
        public bool removed;
    }

    private readonly List<Entry> _entries = new List<Entry>();
    private EventDispatcher _dispatcher;

    /// <summary>
    /// Calls callback every period seconds, repeatCount times (-1 for no end).
    /// </summary>
    public void Add(Action callback, float period, int repeatCount) {
        if (repeatCount == 0) {
            return;
        }
        _entries.Add(new Entry {
            callback = callback,
            period = period,
            timeLeft = period,
            repeatsLeft = repeatCount
        });
        Subscribe();
    }

    public void AddDelayCall(Action callback, float delay) {
        Add(callback, delay, 1);
    }

    /// <summary>
    /// Calls callback every period seconds (every second by default) until removed.
    /// </summary>
    public void AddTickTimer(Action callback, float period = 1f) {
        Add(callback, period, -1);
    }

    public bool HasCallback(Action callback) {
        foreach (var e in _entries) {
            if (e.callback == callback) {
                return true;
            }
        }
        return false;
    }

    public void Remove(Action callback) {
        for (int i = _entries.Count - 1; i >= 0; i--) {
            if (_entries[i].callback == callback) {
                _entries[i].removed = true;
                _entries.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Subscribes again if the dispatcher object was destroyed and made anew.
    /// </summary>
    private void Subscribe() {
        if (_dispatcher != null) {
            return;
        }
        _dispatcher = EventDispatcher.instance;
        if (_dispatcher != null) {
            _dispatcher.OnUpdate += OnUpdate;
        }
    }

    private void OnUpdate() {
        if (_entries.Count == 0) {
            return;
        }

        float dt = UnityEngine.Time.deltaTime;
        // Works on a copy: callbacks may add or remove entries.
        var current = _entries.ToArray();
        foreach (var e in current) {
            if (e.removed) {
                continue;
            }
            e.timeLeft -= dt;
            if (e.timeLeft > 0) {
                continue;
            }

            if (e.repeatsLeft > 0) {
                e.repeatsLeft--;
            }
            if (e.repeatsLeft == 0) {
                e.removed = true;
                _entries.Remove(e);
            } else {
                e.timeLeft += e.period;
                if (e.timeLeft <= 0) {
                    e.timeLeft = e.period;
                }
            }
            e.callback();
        }
    }
}
