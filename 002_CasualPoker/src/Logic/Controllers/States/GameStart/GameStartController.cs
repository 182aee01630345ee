/*
 * Top-level state for starting a battle, running at most one child start flow at a time. It reacts
 * to three triggers: the user asking for a direct battle, the user asking for a PvP battle, and
 * the server delivering another player's direct request. Each trigger replaces any running child.
 * Run also asks the server to check for pending requests. A child that fails only clears the slot,
 * so the controller keeps listening; a child that succeeds finishes the controller with success.
 */
using System;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.GameStart;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Lobby;
namespace CasualPoker.Logic.Controllers.States.GameStart
{
    public class GameStartController : BaseState 
    {
        readonly IDirectStartBattleView _directStartBattleView;
        readonly IPvpStartBattleView _pvpStartBattleView;
        readonly ICommandDispatcher _dispatcher;
        readonly IBattleController _battleController;
        readonly int _userId;

        BaseState _curState;
        
        public GameStartController(Action<bool> onComplete, IDirectStartBattleView directStartBattleView, IPvpStartBattleView pvpStartBattleView,
                                        ICommandDispatcher dispatcher, IBattleController bc, int userId):base(onComplete)
        {
            _directStartBattleView = directStartBattleView;
            _pvpStartBattleView = pvpStartBattleView;
            _userId = userId;
            _dispatcher = dispatcher;
            _battleController = bc;
        }
        
        /// <summary>
        /// True while a child flow is running; false once the child completes.
        /// </summary>
        public bool requestInProgress => _curState != null;
        
        public override void Run()
        {
            _dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.GameStartUserRequest, GameStartRequestHandler);
            _directStartBattleView.OnRequestGameWithOpponent += SendStartDirectBattleRequestHandler;
            _pvpStartBattleView.OnRequestPvpBattle += SendPvpBattleRequestHandler;
            // проверяем наличие запросов и возобновляем взаимодействие
            _dispatcher.SendCommand(new BaseRequestDto(EServerCommand.GameStartUserCheckRequest));
        }

        protected override void Clear()
        {
            // A running child is terminated first, so its handlers and view state are released
            // before the controller's own listeners are removed.
            if (_curState != null) {
                _curState.Terminate();
                _curState = null;
            }
            _dispatcher.commandRegistrator.UnregisterCommandHandler(EClientCommand.GameStartUserRequest, GameStartRequestHandler);
            _directStartBattleView.OnRequestGameWithOpponent -= SendStartDirectBattleRequestHandler;
            _pvpStartBattleView.OnRequestPvpBattle -= SendPvpBattleRequestHandler;
        }
        
        void SendPvpBattleRequestHandler()
        {
            RunState(new GameStartPvp(OnStateComplete, _pvpStartBattleView, _dispatcher, _battleController));
        }

        void SendStartDirectBattleRequestHandler(int opponentId)
        {
            RunState(new DirectGameStartByUser(OnStateComplete, _directStartBattleView, _dispatcher, _battleController, opponentId, _userId));
        }

        void GameStartRequestHandler(ResponseDto dto)
        {
            GameStartUserRequestResponseDto guresp = dto as GameStartUserRequestResponseDto;
            // An incoming request from another player replaces whatever child is running,
            // including the user's own pending request.
            RunState(new DirectGameStartByOtherPlayer(OnStateComplete, _directStartBattleView, _dispatcher, _battleController, guresp.opponent, _userId));
        }

        void RunState(BaseState state)
        {
            // Terminate detaches the old child without calling its callback, so OnStateComplete
            // does not run for it. For the direct-start states this sends nothing to the server.
            if (_curState != null) {
                _curState.Terminate();
                _curState = null;
            }
            _curState = state;
            _curState.Run();
        }
        
        void OnStateComplete(bool success)
        {
            if (success) { // запрос отправлен и принят или была создана отложенная игра
                // The slot is cleared before Finish so the controller's Clear does not terminate a
                // child that has already cleared itself.
                _curState = null;
                Finish(true);
            }
            else {
                // запрос отменен или по какой-либо иной причине была отвергнут
                _curState = null;
            }
        }
    }
}
