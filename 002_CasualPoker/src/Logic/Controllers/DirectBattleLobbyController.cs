/*
 * Requests the list of online players and passes the server's reply to listeners. The constructor
 * registers HandleAnswer for the UsersOnline reply, and UpdateOnlineUsersList sends the request.
 * Each reply is cast to GetOnlineUsersResponseDto, and its onlineUsers list is raised through
 * OnOnlinePlayersInfoUpdate.
 */
using CasualPoker.Model;
using CasualPoker.Dto.Request.Lobby;
using CasualPoker.Dto.Response; 
using CasualPoker.Dto.Response.Lobby;
using System.Collections.Generic;

namespace CasualPoker.Logic.Controllers
{
    public class DirectBattleLobbyController
    {
        public event System.Action<List<PlayerData>> OnOnlinePlayersInfoUpdate;

        public void UpdateOnlineUsersList()
        {
            _dispatcher.SendCommand(new GetOnlineUsersRequestDto());
        }
        
        private void HandleAnswer(ResponseDto responseDto)
        {
            var responseOnlineUsersDto = (GetOnlineUsersResponseDto)responseDto;

            OnOnlinePlayersInfoUpdate.Fire(responseOnlineUsersDto.onlineUsers);
        }

        private void RegisterCommandsHandler()
        {
            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UsersOnline, HandleAnswer);
        }

        public DirectBattleLobbyController(ICommandDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            RegisterCommandsHandler();
        }

        private readonly ICommandDispatcher _dispatcher;
    }
}
