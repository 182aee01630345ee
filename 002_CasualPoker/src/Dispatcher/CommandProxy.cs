/*
 * Buffers server responses for chosen command types so the owner can process them later, one at a
 * time. Registering a handler stores it through the base registrator and, only if that succeeds,
 * subscribes the private ResponseHandler with the dispatcher's registrator. Each response that
 * arrives is then queued and OnNewResponse is raised. HandleNextResponse takes the oldest queued
 * response and passes it to HandleResponse.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto;
using CasualPoker.Dto.Response;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using static CasualPoker.Model.CommandType;
using CasualPoker.Network.Responses;

namespace CasualPoker.Dispatcher
{
    //---------------------------------------------------------------------
    /// <summary>CommandProxy save server response messages</summary>
    //---------------------------------------------------------------------
    public class CommandProxy : CommandRegistrator
    {
        private readonly ICommandDispatcher _dispatcher;
        private readonly Queue<BaseResponse> _responses;

        public bool hasResponses
        {
            get { return _responses.Count > 0; }
        }

        public event Action OnNewResponse;

        public CommandProxy(ICommandDispatcher dispatcher, IErrorHandler eh)
        {
            _dispatcher = dispatcher;
            _responses = new Queue<BaseResponse>();
            SetErrorHandler(eh);
        }

        /// <summary>
        /// Scans pending responses without removing any.
        /// </summary>
        public bool IsHasCommandInQueue(EClientCommand cmd)
        {
            foreach (BaseResponse br in _responses)
            {
                if (br.commandType == cmd)
                {
                    return true;
                }
            }
            return false;
        }

        public void HandleNextResponse()
        {
            // Queue.Dequeue throws InvalidOperationException when empty, so check hasResponses
            // before calling.
            BaseResponse br = _responses.Dequeue();
            HandleResponse(br);
        }

        public void ClearAllSavedResponses()
        {
            // Pending responses are discarded unhandled; handler registrations stay in place.
            _responses.Clear();
        }

        public override bool RegisterCommandHandler(EClientCommand type, Action<ResponseDto> handler)
        {
            bool result = base.RegisterCommandHandler(type, handler);
            if (result)
            {
                result = _dispatcher.commandRegistrator.RegisterBaseHandler(type, ResponseHandler);
            }

            return result;

        }

        public override bool UnregisterCommandHandler(EClientCommand type, Action<ResponseDto> handler)
        {
            // The dispatcher subscription is removed only when the local handler was actually
            // removed, mirroring registration.
            bool result = base.UnregisterCommandHandler(type, handler);
            if (result)
            {
                result = _dispatcher.commandRegistrator.UnregisterBaseHandler(type, ResponseHandler);
            }

            return result;
        }

        private void ResponseHandler(BaseResponse br)
        {
            // Queued in arrival order, so HandleNextResponse processes responses first in, first
            // out.
            _responses.Enqueue(br);
            OnNewResponse.Fire();
        }
    }
}
