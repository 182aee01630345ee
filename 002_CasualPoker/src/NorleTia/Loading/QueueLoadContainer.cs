/*
 * Runs child loaders in list order: each child's done event starts the next, and stepping past the
 * last index finishes the container.
 */
using System.Collections.Generic;

namespace NorleTia.Loading
{
    /// <summary>
    /// Runs its loaders one after another; each starts when the one before has finished.
    /// </summary>
    public class QueueLoadContainer : LoadContainer
    {
        /// <summary>
        /// Is -1 before start, and the first StartNext moves it to 0; with no children 0 &gt;= 0
        /// holds at once and the container finishes.
        /// </summary>
        private int _current = -1;

        public QueueLoadContainer(IEnumerable<ILoader> loaders, List<float> weights = null)
            : base(loaders, weights)
        {
        }

        public override void StartLoad()
        {
            StartNext();
        }

        protected override void OnChildLoaded(ILoader loader)
        {
            if (_current < _loaders.Count && _loaders[_current] == loader)
            {
                StartNext();
            }
        }

        private void StartNext()
        {
            _current++;
            if (_current >= _loaders.Count)
            {
                SetDone();
                return;
            }
            StartChild(_loaders[_current]);
        }
    }
}
