// Stand-in for Unity's AsyncOperation (UnityEngine): a background operation that coroutines can wait for.
namespace UnityEngine {
    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }

        internal void Complete() {
            if (isDone) { return; }
            progress = 1f;
            isDone = true;
        }
    }
}
