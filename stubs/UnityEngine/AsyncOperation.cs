// Stand-in for Unity's AsyncOperation (UnityEngine): a background operation that coroutines can wait for.
using System;

namespace UnityEngine {
    public class AsyncOperation : YieldInstruction {
        private Action<AsyncOperation> _completed;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Called on completion; at once when added after it.</summary>
        public event Action<AsyncOperation> completed {
            add {
                if (isDone) { value(this); } else { _completed += value; }
            }
            remove { _completed -= value; }
        }

        internal void Complete() {
            if (isDone) { return; }
            progress = 1f;
            isDone = true;
            var handler = _completed;
            _completed = null;
            if (handler != null) { handler(this); }
        }

        internal static AsyncOperation Done() {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
