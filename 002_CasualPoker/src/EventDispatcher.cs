using System;
using System.Collections.Generic;

/// <summary>
/// Per-frame and application events for code that is not a component itself. Lives on a hidden
/// object made on first use (see SingletonBehaviour).
/// </summary>
public class EventDispatcher : SingletonBehaviour<EventDispatcher> {
    private readonly List<Action> _singleCalls = new List<Action>();
    private readonly List<Action> _runningCalls = new List<Action>();

    public event Action OnUpdate;
    public event Action OnLateUpdate;
    public event Action OnAppQuit;
    public event Action<bool> OnAppPaused;

    /// <summary>
    /// Calls the action once, at the end of the current frame (after every Update). Unless
    /// allowDuplicate is set, an action already waiting is not added again, so many requests in
    /// one frame make one call.
    /// </summary>
    public void AddSingleCall(Action action, bool allowDuplicate = false) {
        if (!allowDuplicate && _singleCalls.Contains(action)) {
            return;
        }
        _singleCalls.Add(action);
    }

    /// <summary>
    /// Also cancels the call if it is waiting in the batch now being run.
    /// </summary>
    public void RemoveSingleCall(Action action) {
        _singleCalls.RemoveAll(a => a == action);
        _runningCalls.RemoveAll(a => a == action);
    }

    private void Update() {
        OnUpdate.Fire();
    }

    private void LateUpdate() {
        // Calls added while these run wait for the next frame.
        _runningCalls.AddRange(_singleCalls);
        _singleCalls.Clear();
        while (_runningCalls.Count > 0) {
            var call = _runningCalls[0];
            _runningCalls.RemoveAt(0);
            call();
        }

        OnLateUpdate.Fire();
    }

    private void OnApplicationPause(bool paused) {
        OnAppPaused.Fire(paused);
    }

    protected override void OnApplicationQuit() {
        base.OnApplicationQuit();
        OnAppQuit.Fire();
    }
}
