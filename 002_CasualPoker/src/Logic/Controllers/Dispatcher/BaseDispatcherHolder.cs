/*
 * Base for controllers that talk to the server through a dispatcher that can be attached, swapped
 * or removed. Attaching a dispatcher unregisters the response handler from the old one for every
 * command in commands and registers it with the new one. Replies therefore reach HandleResponse
 * only while a dispatcher is set. SendCommand sends only when a dispatcher is present and, if
 * required, authorized; otherwise it logs an error. OneCommandDispathcerHolder adapts this to
 * subclasses that handle a single command.
 */
using CasualPoker.Model;
using CasualPoker.View;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Request;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Dispatcher {
    public abstract class BaseDispatcherHolder : IDispatcherHolder {
        /// <summary>
        /// Shared empty array for subclasses that handle no replies.
        /// </summary>
        protected static readonly CommandType.EClientCommand[] EMPTY_COMMANDS = new CommandType.EClientCommand[0];

        private ICommandDispatcher _dispatcher;

        #region IDispatcherHolder implementation
        public abstract bool requireAuthorization { get; }

        public void SetDispatcher(ICommandDispatcher dispatcher) {
            SetDispatcherInternal(dispatcher);
        }

        public void ResetDispatcherField() {
            SetDispatcherInternal(null);
        }
        #endregion

        #region Implementation in children
        protected abstract CommandType.EClientCommand[] commands { get; }

        protected abstract void HandleResponse(ResponseDto dto);
        #endregion

        protected bool hasDispatcher { get { return _dispatcher != null; } }
        /// <summary>
        /// Defaults to requireAuthorization, and subclasses may override it to send under a
        /// different rule.
        /// </summary>
        protected virtual bool requireAuthorizationForSending { get { return requireAuthorization; } }

        protected void SendCommand(BaseRequestDto request) {
            bool canSend = hasDispatcher && (!requireAuthorizationForSending || _dispatcher.hasAuthorization);
            if (canSend) {
                _dispatcher.SendCommand(request);
            } else {
                Debug.LogError("[BaseDispatcherHolder] can't send request: " + request.command);
            }
        }

        private void SetDispatcherInternal(ICommandDispatcher dispatcher) {
            // commands must return the same set on each call, or handlers registered earlier would
            // stay registered after this step.
            if (_dispatcher != null) {
                foreach (CommandType.EClientCommand command in commands) {
                    _dispatcher.commandRegistrator.UnregisterCommandHandler(command, HandleResponse);
                }
            }

            _dispatcher = dispatcher;

            if (_dispatcher != null) {
                foreach (CommandType.EClientCommand command in commands) {
                    _dispatcher.commandRegistrator.RegisterCommandHandler(command, HandleResponse);
                }
            }
        }
    }

    public abstract class OneCommandDispathcerHolder : BaseDispatcherHolder {
        private CommandType.EClientCommand[] _commands;

        protected abstract CommandType.EClientCommand command { get; }

        /// <summary>
        /// The array is built on first access and cached, so the command property is read only
        /// once.
        /// </summary>
        protected override CommandType.EClientCommand[] commands {
            get {
                if (_commands == null) {
                    _commands = new CommandType.EClientCommand[1];
                    _commands[0] = command;
                }
                return _commands;
            }
        }
    }
}
