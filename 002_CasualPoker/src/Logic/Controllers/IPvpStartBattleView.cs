/*
 * PvP matchmaking view: RequestPvpBattle takes the mode, game data, user and arena id, and
 * battleMode and arenaId are also readable as properties. It raises request, cancel and ready
 * events, and receives EPvpGameStartState updates and the found opponent's data.
 */
using System;
using CasualPoker.Model;
using CasualPoker.Model.Battle;

namespace CasualPoker.Logic.Controllers
{
    public interface IPvpStartBattleView
    {
        event Action OnRequestPvpBattle;
        event Action OnSendCancel;
        event Action OnReadyToStartBattle;
        EBattleMode battleMode { get; }
        int arenaId { get; }
        void UpdateState(EPvpGameStartState state);
        void OpponentFound(FoundPlayerData opponentData);
        void RequestPvpBattle(EBattleMode mode, IGameDataController gameData, User u, int arenaId);
    }
}
