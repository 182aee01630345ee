using System;

namespace NorleTia.Loading
{
    /// <summary>
    /// Frees what the previous scene left behind before the next one loads. The engine stand-in
    /// holds no asset memory of its own, so this collects garbage and finishes at once.
    /// </summary>
    public class ResourceUnloadProcess : BaseLoader
    {
        public override void StartLoad()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            SetDone();
        }
    }
}
