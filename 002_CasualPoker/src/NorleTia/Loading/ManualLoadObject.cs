using System;

namespace NorleTia.Loading
{
    /// <summary>
    /// A loader driven from outside: its owner sets progress and calls SetDone.
    /// </summary>
    public class ManualLoadObject : ILoader
    {
        private float _progress;

        public event Action<ILoader> OnLoaded;

        public bool isDone { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : _progress; }
            set { _progress = value; }
        }

        public void StartLoad()
        {
        }

        /// <summary>
        /// Only the first call counts.
        /// </summary>
        public void SetDone()
        {
            if (isDone)
            {
                return;
            }
            isDone = true;
            _progress = 1f;
            OnLoaded.Fire(this);
        }

        public void Dispose()
        {
            OnLoaded = null;
        }
    }
}
