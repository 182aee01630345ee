/*
 * Global signals for clearing data, requesting a restart and finishing a battle.
 */
using System;
namespace CasualPoker.Logic.Controllers
{
    public interface IGameEvents
    {
        event Action OnClearData;
        event Action OnRestartRequested;
        event Action OnFinishBattle;
    }
}
