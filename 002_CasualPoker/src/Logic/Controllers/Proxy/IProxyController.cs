/*
 * Proxy command contract: handlers are registered per EProxyCommand and receive an int alongside
 * the command, and SendProxyCommand addresses a command to a receiver id.
 */
using CasualPoker.Model.Battle.Proxy;
using System;

namespace CasualPoker.Logic.Controllers.Proxy
{
    public interface IProxyController
    {
        void AddHandlerForType(EProxyCommand type, Action<int, BaseProxyCommand> handler);
        void RemoveHandlerForType(EProxyCommand type, Action<int, BaseProxyCommand> handler);
        void SendProxyCommand(int receiverId, BaseProxyCommand proxyCommand);
    }
}
