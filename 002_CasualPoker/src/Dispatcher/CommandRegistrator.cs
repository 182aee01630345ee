/*
 * Routes server responses to registered callbacks through two tables keyed by client command type.
 * One table holds handlers for raw BaseResponse objects and the other holds handlers for parsed
 * ResponseDto objects. HandleResponse(BaseResponse) checks the raw table first, and only parses
 * and falls through to the DTO table when no raw handler exists. Subclasses must call
 * SetErrorHandler before the DTO path can report handler exceptions.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Model;
using CasualPoker.Dto.Response;
using static CasualPoker.Model.CommandType;
using CasualPoker.Network.Responses;
using UnityEngine;

namespace CasualPoker.Dispatcher
{
    public class CommandRegistrator : ICommandRegistrator
    {
        /// <summary>
        /// Handlers that receive the parsed payload, looked up by ResponseDto.type.
        /// </summary>
        private CommandCallbackHolder<ResponseDto> _dtoCallbacks;
        /// <summary>
        /// Handlers that receive the unparsed response, looked up by BaseResponse.commandType. A
        /// hit here skips parsing entirely.
        /// </summary>
        private CommandCallbackHolder<BaseResponse> _baseCallbacks;

        public CommandRegistrator()
        {
            _dtoCallbacks = new CommandCallbackHolder<ResponseDto>();
            _baseCallbacks = new CommandCallbackHolder<BaseResponse>();
        }

        /// <summary>
        /// Stays null until a subclass calls SetErrorHandler. The DTO path checks for null, so
        /// handler exceptions are only logged until then.
        /// </summary>
        protected IErrorHandler errorHandler
        {
            get;
            private set;
        }

        /// <summary>
        /// Empties both tables, so no response reaches any handler until new ones are registered.
        /// </summary>
        public void ClearAllCallbacks()
        {
            _dtoCallbacks.ClearAll();
            _baseCallbacks.ClearAll();
        }

        public virtual bool RegisterCommandHandler(EClientCommand type, Action<ResponseDto> handler)
        {
            return _dtoCallbacks.RegisterCommandHandler(type, handler);
        }

        public virtual bool UnregisterCommandHandler(EClientCommand type, Action<ResponseDto> handler)
        {
            return _dtoCallbacks.UnregisterCommandHandler(type, handler);
        }

        public bool RegisterBaseHandler(EClientCommand type, Action<BaseResponse> handler)
        {
            return _baseCallbacks.RegisterCommandHandler(type, handler);
        }

        public bool UnregisterBaseHandler(EClientCommand type, Action<BaseResponse> handler)
        {
            return _baseCallbacks.UnregisterCommandHandler(type, handler);
        }

        protected void SetErrorHandler(IErrorHandler eh)
        {
            errorHandler = eh;
        }

        /// <summary>
        /// A registered raw handler takes precedence. In that case TryParseCommand is never called
        /// and no DTO handler runs for that response, even if one is registered for the same type.
        /// </summary>
        protected virtual void HandleResponse(BaseResponse response)
        {
            Action<BaseResponse> callback = _baseCallbacks.GetCallback(response.commandType);
            if (callback != null)
            {
                callback(response);
            }
            else
            {
                // Parsing only fills response.data. A null result, such as from a failed parse,
                // ends dispatch silently without reaching the DTO table or logging anything.
                response.TryParseCommand();
                if (response.data != null)
                {
                    HandleResponse(response.data);
                }
            }
        }

        private void HandleResponse(ResponseDto response)
        {
            Action<ResponseDto> callback = _dtoCallbacks.GetCallback(response.type);
            if (callback != null)
            {
                // Catching here keeps one failing handler from breaking the dispatch loop. The
                // exception is logged and turned into the ClientResponseHandling error code
                // instead of propagating.
                try
                {
                    callback.Fire(response);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    if (errorHandler != null)
                    {
                        errorHandler.HandleError(Logic.Controllers.Errors.E_ErrorCode.ClientResponseHandling);
                    }
                }
            }
            else
            {
                // A parsed response with no DTO handler is only logged. No error code reaches the
                // error handler.
                Debug.LogError("[BaseCommandDispatcher] no callback for command: " + response.type);
            }
        }
    }
}
