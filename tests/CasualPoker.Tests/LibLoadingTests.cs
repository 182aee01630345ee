/*
 * Checks two load containers against loaders the test finishes by hand. A queue starts each child
 * only after the previous one is done and weights each child's share of progress. A parallel
 * container starts every child at once and fires OnLoaded when the last one finishes.
 */
using System.Collections.Generic;
using NorleTia.Loading;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>Load containers: QueueLoadContainer order and weighted progress, ParallelLoadContainer.</summary>
    public class LibLoadingTests
    {
        /// <summary>
        /// Logs its start, then finishes either inside StartLoad when instant is set or only when
        /// the test calls Finish.
        /// </summary>
        class StepLoader : BaseLoader
        {
            private readonly List<string> _log;
            private readonly string _name;
            private readonly bool _instant;

            public StepLoader(List<string> log, string name, bool instant = false) { _log = log; _name = name; _instant = instant; }

            public override void StartLoad() { _log.Add("start " + _name); if (_instant) SetDone(); }

            public void Finish() { SetDone(); }
        }

        [Fact]
        public void QueueLoadContainer_RunsInOrderWithWeightedProgress()
        {
            var log = new List<string>();
            var a = new StepLoader(log, "a");
            var b = new ManualLoadObject();
            var c = new StepLoader(log, "c", instant: true);
            var d = new StepLoader(log, "d");
            // The weights 1, 2, 1 and 4 add up to 8, so queue progress is the weight of the
            // finished children plus the running child's progress times its weight, all over 8.
            var queue = new QueueLoadContainer(new ILoader[] { a, b, c, d }, new List<float> { 1, 2, 1, 4 });
            int loaded = 0;
            queue.OnLoaded += l => loaded++;

            queue.StartLoad();
            Assert.Equal(new[] { "start a" }, log);
            Assert.Equal(0f, queue.progress);
            a.Finish();
            b.progress = 0.5f;
            // a is done and counts 1, and b at half counts 0.5 × 2 = 1, which gives (1 + 1) / 8.
            Assert.Equal(2f / 8f, queue.progress, 4);
            b.SetDone();
            // c finishes inside its StartLoad, so d starts at once.
            Assert.Equal(new[] { "start a", "start c", "start d" }, log);
            Assert.Equal(4f / 8f, queue.progress, 4);
            Assert.Equal(0, loaded);
            d.Finish();
            Assert.True(loaded == 1 && queue.isDone);
        }

        [Fact]
        public void ParallelLoadContainer_StartsAllAndFinishesWithTheLast()
        {
            var log = new List<string>();
            var a = new StepLoader(log, "a");
            var b = new StepLoader(log, "b", instant: true);
            var m = new ManualLoadObject();
            var parallel = new ParallelLoadContainer(new ILoader[] { a, b, m });
            int loaded = 0;
            parallel.OnLoaded += l => loaded++;
            parallel.StartLoad();
            Assert.Equal(new[] { "start a", "start b" }, log);
            m.SetDone();
            // b and m are done while a still runs, so two of three children gives 2/3, with each
            // child counted equally.
            Assert.Equal(2f / 3f, parallel.progress, 4);
            a.Finish();
            Assert.Equal(1, loaded);

            // With no children there is nothing to wait for, so the container is done right after
            // StartLoad.
            var empty = new ParallelLoadContainer(new ILoader[0]);
            empty.StartLoad();
            Assert.True(empty.isDone);
        }
    }
}
