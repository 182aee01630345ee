/*
 * A test view for starting a PvP battle. RequestStartBattle and CancelStartBattleRequest raise
 * OnRequestPvpBattle and OnSendCancel for the controller under test. battleMode and arenaId are
 * plain settable values that a test can fill in before the controller reads them.
 */
using System;

using CasualPoker.Model;
using CasualPoker.Model.Battle;

using CasualPoker.Logic.Controllers;

namespace CasualPoker.Test.Mock
{
    public class MockPvpStartBattleView : IPvpStartBattleView
    {
        public event Action OnRequestPvpBattle;
        public event Action OnSendCancel;
        public event Action OnReadyToStartBattle;

        public EBattleMode battleMode { get; set; }
        public int arenaId { get; set; }

        public MockPvpStartBattleView()
        {
        }

        public void UpdateState(EPvpGameStartState state)
        {
            throw new NotImplementedException();
        }

        public void OpponentFound(FoundPlayerData opponentData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Simulates the player asking for a battle by raising the request event.
        /// </summary>
        public void RequestStartBattle()
        {
            OnRequestPvpBattle.Fire();
        }

        /// <summary>
        /// Simulates the player cancelling by raising the cancel event.
        /// </summary>
        public void CancelStartBattleRequest()
        {
            OnSendCancel.Fire();
        }

        public void RequestPvpBattle(EBattleMode mode, IGameDataController gameData, User u, int arenaId)
        {
            throw new NotImplementedException();
        }
    }
}
