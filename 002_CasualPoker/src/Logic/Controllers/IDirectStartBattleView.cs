/*
 * Direct-game view: raises request events with an int, plus cancel and confirm events, and
 * receives opponent requests and EDirectGameStartState updates.
 */
using System;
using CasualPoker.Model;

namespace CasualPoker.Logic.Controllers
{
    public interface IDirectStartBattleView
    {
        event Action<int> OnRequestGameWithOpponent;
        event Action OnSendCancel;
        event Action OnSendConfim;
		void ShowOpponentRequest(PlayerData opponent);
		void UpdateState(EDirectGameStartState state, bool isAuthorOpponent);
    }
}
