using System;
using System.Collections.Generic;

namespace NorleTia.Loading
{
    /// <summary>
    /// Common part of the load containers: the child loaders with their progress weights.
    /// Progress is the weighted mean of the children's progress (equal weights when none are
    /// given), so it stays between 0 and 1 whatever the weights add up to.
    /// </summary>
    public abstract class LoadContainer : ILoader
    {
        protected readonly List<ILoader> _loaders;
        private readonly List<float> _weights;
        private bool _isDone;

        protected LoadContainer(IEnumerable<ILoader> loaders, List<float> weights)
        {
            _loaders = new List<ILoader>(loaders);
            if (weights != null && weights.Count != _loaders.Count)
            {
                throw new ArgumentException("[LoadContainer] weights count must match loaders count");
            }
            _weights = weights;
        }

        public event Action<ILoader> OnLoaded;

        public bool isDone
        {
            get { return _isDone; }
        }

        public float progress
        {
            get
            {
                if (_isDone)
                {
                    return 1f;
                }
                float sum = 0f;
                float total = 0f;
                for (int i = 0; i < _loaders.Count; i++)
                {
                    float w = _weights != null ? _weights[i] : 1f;
                    float p = _loaders[i].isDone ? 1f : _loaders[i].progress;
                    sum += w * p;
                    total += w;
                }
                return total > 0f ? sum / total : 0f;
            }
        }

        public abstract void StartLoad();

        public void Dispose()
        {
            foreach (var loader in _loaders)
            {
                loader.OnLoaded -= ChildLoadedHandler;
                loader.Dispose();
            }
        }

        protected void StartChild(ILoader loader)
        {
            // Subscribed first: a child may finish inside its StartLoad.
            loader.OnLoaded += ChildLoadedHandler;
            loader.StartLoad();
        }

        protected void SetDone()
        {
            if (_isDone)
            {
                return;
            }
            _isDone = true;
            OnLoaded.Fire(this);
        }

        private void ChildLoadedHandler(ILoader loader)
        {
            loader.OnLoaded -= ChildLoadedHandler;
            OnChildLoaded(loader);
        }

        protected abstract void OnChildLoaded(ILoader loader);
    }
}
