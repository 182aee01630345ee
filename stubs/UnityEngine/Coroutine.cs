// Stand-in for Unity's coroutines (UnityEngine): Coroutine, YieldInstruction, WaitForSeconds, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits while keepWaiting is true; run as a nested enumerator, as in Unity.</summary>
    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _wait;
        private int _waitFrame;
        private float _resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            root = routine;
            _stack.Push(routine);
        }

        internal void Stop() {
            if (done) { return; }
            done = true;
            _stack.Clear();
            owner._coroutines.Remove(this);
        }

        internal bool IsReady() {
            if (Time.frameCount <= _waitFrame) { return false; }
            var sub = _wait as Coroutine;
            if (sub != null) { return sub.done; }
            var op = _wait as AsyncOperation;
            if (op != null) { return op.isDone; }
            if (_wait is WaitForSeconds) { return Time.time >= _resumeTime; }
            return true;
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal void Advance() {
            while (!done && _stack.Count > 0) {
                var top = _stack.Peek();
                bool moved;
                try {
                    moved = top.MoveNext();
                } catch (Exception e) {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done) { return; }
                if (!moved) { _stack.Pop(); continue; }
                var y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { _stack.Push(nested); continue; }
                _wait = y;
                _waitFrame = Time.frameCount;
                var ws = y as WaitForSeconds;
                if (ws != null) { _resumeTime = Time.time + ws.seconds; }
                return;
            }
            Stop();
        }
    }
}
