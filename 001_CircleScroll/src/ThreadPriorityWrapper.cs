/*
 * Callers each request a background loading priority under their own label, and the highest
 * request is applied to Application.backgroundLoadingPriority. With no labels left it falls back
 * to Normal. Setting a label again replaces that label's request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThreadPriorityWrapper : Singleton<ThreadPriorityWrapper> {
    private Dictionary<string, int> mPriorities;
    public ThreadPriorityWrapper() {
        mPriorities = new Dictionary<string, int>();
    }
    public void SetPriorty(string label, ThreadPriority priority) {
        var priot = (int)priority;
        mPriorities[label] = priot;
        UpdatePriority();
    }
    public void RemovePriority(string label, bool strict) {
        var res = mPriorities.Remove(label);
        if (!res) {
            if (strict) {
                // The exception is only logged, not thrown.
                Debug.LogException(new System.Exception("[ThreadPriorityWrapper] label doesn't exist: " + label));
            }
            return;
        }
        UpdatePriority();
    }
    private void UpdatePriority() {
        if (mPriorities.Count == 0) {
            Debug.Log("[ThreadPriorityWrapper] no priority labels. Set default priority");
            Application.backgroundLoadingPriority = ThreadPriority.Normal;
            return;
        }
        // Because the search starts at 0 with a strict greater-than, ties keep the first label
        // enumerated. If every request is Low (0), the label stays empty and Low is applied.
        var max = string.Empty;
        int v = 0;
        foreach (var item in mPriorities) {
            if (v < item.Value) {
                max = item.Key;
                v = item.Value;
            }
        }
        Debug.Log("[ThreadPriorityWrapper] set prority. Label: " + max + ". Priority: " + v);
        Application.backgroundLoadingPriority = (ThreadPriority)v;
    }
}
