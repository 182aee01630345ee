using System;

namespace NorleTia.Loading
{
    /// <summary>
    /// One step of loading. StartLoad begins it; OnLoaded fires once when it is done (possibly
    /// inside StartLoad, so subscribe first). Dispose drops whatever it still listens to.
    /// </summary>
    public interface ILoader : IDisposable
    {
        event Action<ILoader> OnLoaded;

        void StartLoad();

        bool isDone { get; }

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        float progress { get; }
    }
}
