/*
 * Dispatcher contract: sends request DTOs, exposes handler registration, tracks authorization and
 * raises OnOkResponse. OnAuthorizationComplete is the call that signals authorization has
 * finished.
 */
using System;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using static CasualPoker.Model.CommandType;
using CasualPoker.Network.Responses;

namespace CasualPoker.Logic.Controllers
{
    public interface ICommandDispatcher
    {


        ICommandRegistrator commandRegistrator { get; }
        bool hasAuthorization { get; }
        event Action OnOkResponse;

        void SendCommand(BaseRequestDto br);

        void OnAuthorizationComplete();
    }
}
