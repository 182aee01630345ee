/*
 * Loading indicator contract: an in-progress flag plus start and finish events.
 */
using System;

namespace CasualPoker.Logic.Controllers
{
    public interface IMainLoader
    {
        bool inProgress { get; }
        event Action OnStartLoading;
        event Action OnFinishLoading;
    }
}
