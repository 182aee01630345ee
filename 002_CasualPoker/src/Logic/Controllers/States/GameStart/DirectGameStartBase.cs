/*
 * Shared flow for starting a battle directly against one chosen opponent. Run listens for battle
 * start, for GameStartUserStatus responses and for the view's cancel. A battle start finishes with
 * success. A Cancel, Timeout or Error status that passes the subclass's filter finishes with
 * failure. Each status is shown on the view with a flag for whether the opponent authored the
 * request. Clear detaches all three listeners and resets the view to Undefined, on success,
 * failure and termination alike.
 */
using System;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.GameStart;
using CasualPoker.Dto.Request.Lobby;

namespace CasualPoker.Logic.Controllers.States.GameStart
{
    public abstract class DirectGameStartBase : BaseState
    {
        protected readonly ICommandDispatcher dispatcher;
        protected readonly IDirectStartBattleView directStartBattleView;
        protected readonly int opponentId;
        protected readonly int userId;
        
        readonly IBattleController _battleController;

        /// <summary>
        /// Tells the view which side made the request; each subclass returns a fixed value.
        /// </summary>
        protected abstract bool _isAuthorOpponent { get; }

        protected DirectGameStartBase(Action<bool> onComplete, IDirectStartBattleView directStartBattleView, ICommandDispatcher dispatcher, IBattleController bc,
                                       int opponentId, int userId):base(onComplete)
        {
            this.dispatcher = dispatcher;
            this.directStartBattleView = directStartBattleView;
            this.opponentId = opponentId;
            this.userId = userId;
            _battleController = bc;
        }

        public override void Run()
        {
            _battleController.OnBattleStarted += GameStartSuccessfulHandler;
            dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.GameStartUserStatus, GameStartStatusHandler);
            directStartBattleView.OnSendCancel += SendCancelHandler;
        }
        
        protected override void Clear()
        {
            _battleController.OnBattleStarted -= GameStartSuccessfulHandler;
            dispatcher.commandRegistrator.UnregisterCommandHandler(EClientCommand.GameStartUserStatus, GameStartStatusHandler);
            directStartBattleView.OnSendCancel -= SendCancelHandler;
            directStartBattleView.UpdateState(EDirectGameStartState.Undefined, _isAuthorOpponent);
        }

        /// <summary>
        /// The default accepts every status; subclasses narrow it to their own request.
        /// </summary>
        protected virtual bool CheckIfResponseValid(GameStartUserStatusResponseDto respDto)
        {
            return true;
        }

        void SendCancelHandler()
        {
            // This only sends the cancel request. The state stays active until a finishing status
            // or a battle start arrives.
            dispatcher.SendCommand(new GameStartUserCancelRequestDto(opponentId));
        }

        void GameStartSuccessfulHandler()
        {
            Finish(true);
        }
        
        void GameStartStatusHandler(ResponseDto dto)
        {
            GameStartUserStatusResponseDto gsusDto = dto as GameStartUserStatusResponseDto;
            if (!CheckIfResponseValid(gsusDto))
                return;
            
            // The view is updated before the finish check. On a finishing status, Finish then runs
            // Clear, which sets the view to Undefined.
            directStartBattleView.UpdateState(gsusDto.status, _isAuthorOpponent);

            if (IsFinishState(gsusDto.status)) {
                Finish(false);
            }
        }
        
        /// <summary>
        /// Cancel, Timeout and Error end the attempt; Wait and any other status keep it running.
        /// </summary>
        protected static bool IsFinishState(EDirectGameStartState state)
        {
            switch (state) {
                case EDirectGameStartState.Cancel:
                case EDirectGameStartState.Timeout:
                case EDirectGameStartState.Error:
                    return true;
                default:
                    return false;
            }
        }
    }
}
