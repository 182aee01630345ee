using System;

namespace NorleTia.Loading
{
    /// <summary>
    /// A loader that a subclass finishes by calling SetDone. Progress is 0 until then, 1 after.
    /// ClearAll drops the subclass's subscriptions; it runs when the loader finishes or is
    /// disposed.
    /// </summary>
    public abstract class BaseLoader : ILoader
    {
        public event Action<ILoader> OnLoaded;

        public bool isDone { get; private set; }

        public virtual float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public abstract void StartLoad();

        public void Dispose()
        {
            ClearAll();
        }

        /// <summary>
        /// Only the first call counts.
        /// </summary>
        protected void SetDone()
        {
            if (isDone)
            {
                return;
            }
            isDone = true;
            ClearAll();
            OnLoaded.Fire(this);
        }

        protected virtual void ClearAll()
        {
        }
    }
}
