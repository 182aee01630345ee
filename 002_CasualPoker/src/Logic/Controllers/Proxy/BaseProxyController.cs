/*
 * Sends proxy commands to a receiver and passes received ones to handlers registered per command
 * type. Subclasses supply the sending in SendCommand and call ProxyCommandReceived when a command
 * arrives. The base class keeps only the handler lists.
 */
using CasualPoker.Model.Battle.Proxy;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Proxy
{
    public abstract class BaseProxyController : IProxyController
    {
        Dictionary<EProxyCommand, List<Action<int, BaseProxyCommand>>> _handlers;

        public BaseProxyController()
        {
            _handlers = new Dictionary<EProxyCommand, List<Action<int, BaseProxyCommand>>>();
        }

        public void AddHandlerForType(EProxyCommand type, Action<int, BaseProxyCommand> handler)
        {
            List<Action<int, BaseProxyCommand>> list;
            // The list for a type is created on first registration. The same handler added twice
            // will be called twice.
            if(false == _handlers.TryGetValue(type, out list))
            {
                list = new List<Action<int, BaseProxyCommand>>();
                _handlers.Add(type, list);
            }

            list.Add(handler);
        }

        public void RemoveHandlerForType(EProxyCommand type, Action<int, BaseProxyCommand> handler)
        {
            List<Action<int, BaseProxyCommand>> list;
            // Removing from a type that was never registered does nothing.
            if (_handlers.TryGetValue(type, out list))
            {
                list.Remove(handler);
            }
        }

        public void SendProxyCommand(int receiverId, BaseProxyCommand proxyCommand)
        {
            SendCommand(receiverId, proxyCommand);
        }

        protected void ProxyCommandReceived(int senderId, BaseProxyCommand proxyCommand)
        {
            EProxyCommand t = proxyCommand.commandType;
            List<Action<int, BaseProxyCommand>> list;
            if(_handlers.TryGetValue(t, out list))
            {
                // Handlers run in the order they were added. Because the try wraps the whole loop,
                // an exception is logged and the later handlers for that command are skipped.
                try
                {
                    foreach(var cb in list)
                    {
                        cb(senderId, proxyCommand);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        protected abstract void SendCommand(int receiverId, BaseProxyCommand proxyCommand);
    }
}
