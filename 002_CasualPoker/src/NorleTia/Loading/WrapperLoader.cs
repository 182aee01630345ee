using System;

namespace NorleTia.Loading
{
    /// <summary>
    /// Passes on another loader, set by the subclass with SetLoader before base.StartLoad.
    /// Until then it reports not done and zero progress.
    /// </summary>
    public abstract class WrapperLoader : ILoader
    {
        private readonly bool _disposeOnLoaded;
        private ILoader _loader;

        /// <param name="disposeOnLoaded">Dispose the wrapped loader as soon as it finishes; otherwise
        /// it is disposed with this wrapper.</param>
        protected WrapperLoader(bool disposeOnLoaded)
        {
            _disposeOnLoaded = disposeOnLoaded;
        }

        public event Action<ILoader> OnLoaded;

        public bool isDone
        {
            get { return _loader != null && _loader.isDone; }
        }

        public float progress
        {
            get { return _loader != null ? _loader.progress : 0f; }
        }

        protected void SetLoader(ILoader loader)
        {
            if (_loader != null)
            {
                _loader.OnLoaded -= LoadedHandler;
            }
            _loader = loader;
        }

        public virtual void StartLoad()
        {
            _loader.OnLoaded += LoadedHandler;
            _loader.StartLoad();
        }

        public virtual void Dispose()
        {
            if (_loader != null)
            {
                _loader.OnLoaded -= LoadedHandler;
                _loader.Dispose();
            }
        }

        private void LoadedHandler(ILoader loader)
        {
            loader.OnLoaded -= LoadedHandler;
            if (_disposeOnLoaded)
            {
                loader.Dispose();
            }
            OnLoaded.Fire(this);
        }
    }
}
