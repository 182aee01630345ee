/*
 * Forwards a proxy command object to the player given by receiverId under GameProxyCommand.
 */
using CasualPoker.Model.Battle.Proxy;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class ProxyRequestDto : BaseRequestDto
    {
        public readonly int receiverId;
        public readonly BaseProxyCommand proxyCommand;

        public ProxyRequestDto(int receiverId, BaseProxyCommand proxyCommand) : base(EServerCommand.GameProxyCommand)
        {
            this.receiverId = receiverId;
            this.proxyCommand = proxyCommand;
        }
    }
}
