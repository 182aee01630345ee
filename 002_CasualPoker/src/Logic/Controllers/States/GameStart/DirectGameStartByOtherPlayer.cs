/*
 * Handles a direct battle request that the opponent sent to this user. On top of the shared flow,
 * it shows the opponent's request on the view and sends a confirmation when the user accepts. A
 * decline goes through the shared cancel path. Status responses count only when this opponent
 * authored them.
 */
using System;
using CasualPoker.Model;
using CasualPoker.Dto.Response.GameStart;
using CasualPoker.Dto.Request.Lobby;
namespace CasualPoker.Logic.Controllers.States.GameStart
{
    // автор запроса - соперник
    public class DirectGameStartByOtherPlayer : DirectGameStartBase
    {
        readonly PlayerData _opponent;
        
        public DirectGameStartByOtherPlayer(Action<bool> onComplete, IDirectStartBattleView directStartBattleView, ICommandDispatcher dispatcher, IBattleController bc,
                                                PlayerData opponent, int userId):
                                                    base(onComplete, directStartBattleView, dispatcher, bc, opponent.id, userId)
        {
            _opponent = opponent;
        }

        protected override bool _isAuthorOpponent => true;

        public override void Run()
        {
            base.Run();
            directStartBattleView.OnSendConfim += SendConfirmHandler;
            directStartBattleView.ShowOpponentRequest(_opponent);
        }
        
        protected override void Clear()
        {
            base.Clear();
            directStartBattleView.OnSendConfim -= SendConfirmHandler;
        }

        protected override bool CheckIfResponseValid(GameStartUserStatusResponseDto respDto)
        {
            // Accepts only Wait or finishing statuses authored by the opponent. For example, a
            // Cancel for the user's own request, with authorId equal to userId, is ignored.
            return (IsFinishState(respDto.status) || respDto.status == EDirectGameStartState.Wait) && respDto.authorId == opponentId;
        }
        
        void SendConfirmHandler()
        {
            dispatcher.SendCommand(new GameStartUserConfirmRequestDto(opponentId));
        }
    }
}
