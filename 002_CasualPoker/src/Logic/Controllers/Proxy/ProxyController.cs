/*
 * Relays proxy commands between players through the command dispatcher. Outgoing commands from the
 * base proxy controller are wrapped with the receiver's id and sent. Incoming ProxyCommand
 * responses are unwrapped and handed back to the base class with the sender's id. The response
 * handler is registered once in the constructor, so proxy traffic reaches this controller from
 * creation on.
 */
using CasualPoker.Model.Battle.Proxy;
using UnityEngine;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Main;
using static CasualPoker.Model.CommandType;
namespace CasualPoker.Logic.Controllers.Proxy
{
    public class ProxyController : BaseProxyController
    {
        readonly ICommandDispatcher _dispatcher;

        public ProxyController(ICommandDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            _dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.ProxyCommand, HandleAnswer);
        }
        
        protected override void SendCommand(int receiverId, BaseProxyCommand proxyCommand)
        {
            // Override of the base hook: the receiver id travels alongside the command inside the
            // request DTO.
            _dispatcher.SendCommand(new ProxyRequestDto(receiverId, proxyCommand));
        }
        
        void HandleAnswer(ResponseDto dto)
        {
            ProxyResponseDto r = dto as ProxyResponseDto;
            // A response without a command is logged and dropped, so ProxyCommandReceived never
            // sees a null command.
            if (r.proxyCommand == null)
            {
                Debug.LogError("[ProxyController] null proxy command");
                return;
            }

            ProxyCommandReceived(r.senderId, r.proxyCommand);
        }
    }
}
