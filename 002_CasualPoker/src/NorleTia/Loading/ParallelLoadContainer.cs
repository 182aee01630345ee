/*
 * Starts every child loader at once and finishes when the last one reports done; the waiting set
 * holds the children still running.
 */
using System.Collections.Generic;

namespace NorleTia.Loading
{
    /// <summary>
    /// Starts all its loaders at once and finishes when every one of them has finished.
    /// </summary>
    public class ParallelLoadContainer : LoadContainer
    {
        private readonly HashSet<ILoader> _waiting = new HashSet<ILoader>();

        public ParallelLoadContainer(IEnumerable<ILoader> loaders, List<float> weights = null)
            : base(loaders, weights)
        {
        }

        public override void StartLoad()
        {
            foreach (var loader in _loaders)
            {
                _waiting.Add(loader);
            }
            // With no children it finishes at once, since no child would ever report.
            if (_waiting.Count == 0)
            {
                SetDone();
                return;
            }
            // All children are in the waiting set before any starts, so one finishing inside its
            // StartLoad cannot empty the set early.
            foreach (var loader in _loaders.ToArray())
            {
                StartChild(loader);
            }
        }

        protected override void OnChildLoaded(ILoader loader)
        {
            if (_waiting.Remove(loader) && _waiting.Count == 0)
            {
                SetDone();
            }
        }
    }
}
