/*
 * Handles a direct battle request that the user sends to a chosen opponent. The view shows Wait
 * and the request goes to the server. The shared flow then waits for the battle to start or for a
 * finishing status on the user's own request.
 */
using System;
using CasualPoker.Model;
using CasualPoker.Dto.Response.GameStart;
using CasualPoker.Dto.Request.Lobby;
namespace CasualPoker.Logic.Controllers.States.GameStart
{
    // автор запроса - игрок
    public class DirectGameStartByUser : DirectGameStartBase
    {
        public DirectGameStartByUser(Action<bool> onComplete, IDirectStartBattleView directStartBattleView, ICommandDispatcher dispatcher, IBattleController bc,
                                         int opponentId, int userId):
                                             base(onComplete, directStartBattleView, dispatcher, bc, opponentId, userId)
        { }

        protected override bool _isAuthorOpponent => false;

        public override void Run()
        {
            // Handlers are attached before the request is sent, so an early status response is not
            // missed.
            base.Run();
            directStartBattleView.UpdateState(EDirectGameStartState.Wait, _isAuthorOpponent);
            dispatcher.SendCommand(new GameStartUserRequestDto(opponentId));
        }

        protected override bool CheckIfResponseValid(GameStartUserStatusResponseDto respDto)
        {
            // Mirror of the other side's filter: only statuses authored by this user count.
            return (IsFinishState(respDto.status) || respDto.status == EDirectGameStartState.Wait) && respDto.authorId == userId;
        }
    }
}
