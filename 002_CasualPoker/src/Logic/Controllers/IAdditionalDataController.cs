using System;

namespace CasualPoker.Logic.Controllers
{
    /// <summary>
    /// Loads the game data that follows the login (heroes, settings, arenas, capsules, leagues)
    /// and tells when all of it has arrived.
    /// </summary>
    public interface IAdditionalDataController
    {
        event Action OnDataReady;

        /// <summary>
        /// With resetAll, data already loaded is dropped and requested again.
        /// </summary>
        void RequestData(bool resetAll);
    }
}
