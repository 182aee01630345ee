/*
 * Parameterless request for the online users list.
 */
using TinyJSON;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Lobby
{
    public class GetOnlineUsersRequestDto : BaseRequestDto
    {
        public GetOnlineUsersRequestDto() : base(EServerCommand.GetOnlineUsers)
        {
        }
    }
}
