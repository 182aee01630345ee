/*
 * Sends client requests to a server and passes each returned response on for handling, gated by a
 * three-step lifecycle. Init enters Initializing and calls the subclass's InternalInit. The
 * subclass must later call CallInitComplete to reach Working, and only then does SendCommand wrap
 * the request with the session id and pass it to SendRequest. Reset clears callbacks, lets the
 * subclass tear down and goes back to Clear, after which Init is needed again.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto;
using CasualPoker.Dto.Request;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Network;
using CasualPoker.Network.Requests;
using CasualPoker.Network.Responses;
using UnityEngine;

namespace CasualPoker.Dispatcher
{
    //---------------------------------------------------------------------
    /// <summary>BaseCommandDispatcher resend messages from serverAPI to clientAPI. </summary>
    //---------------------------------------------------------------------
    public abstract class BaseCommandDispatcher : CommandRegistrator
    {
        protected enum EState
        {
            Clear = 0,
            Initializing,
            Working
        }

        protected IParseContext parseContext { get; private set; }

        public abstract IPingSender pingSender { get; }

        private EState state { get; set; }

        public event Action OnInitComplete;

        protected BaseCommandDispatcher()
        {
            state = EState.Clear;
        }

        public void Init(IParseContext pc, IErrorHandler eh)
        {
            // Set before InternalInit so that a subclass which finishes synchronously and calls
            // CallInitComplete inside it ends in Working rather than being overwritten.
            state = EState.Initializing;
            parseContext = pc;
            SetErrorHandler(eh);
            InternalInit();  
        }

        protected abstract void InternalInit();


        public void Reset()
        {
            ClearAllCallbacks();
            InternalReset();
            state = EState.Clear;
        }

        protected abstract void InternalReset();

        public void SendCommand(BaseRequestDto requestData, string sessionId)
        {
            // Outside Working the request is logged as an error and dropped, not queued for later.
            if (!CheckWorkingState())
            {
                return;
            }
            RequestContainer msg = MakeRequestMessage(requestData, sessionId);
            SendRequest(msg);
        }

        protected abstract void SendRequest(RequestContainer rc);

        public virtual void Dispose()
        {            
        }

        protected void OnMessageRecieved(ResponseContainer responseContainer)
        {
            // Responses are handled grouped by command key in the dictionary's enumeration order,
            // then in list order within each key.
            foreach (KeyValuePair<int, List<BaseResponse>> command in responseContainer.commands)
            {
                foreach (var response in command.Value)
                {
                    HandleResponse(response);
                }
            }
        }

        protected void CallInitComplete()
        {
            // Working is set before the event fires, so subscribers can send commands from their
            // handlers.
            state = EState.Working;
            OnInitComplete.Fire();
        }

        private RequestContainer MakeRequestMessage(BaseRequestDto requestDto, string sessionId)
        {
            var request = new BaseRequest(requestDto);
            RequestContainer requestContainer = new RequestContainer(request, sessionId);
            return requestContainer;
        }

        private bool CheckWorkingState()
        {
            if (state != EState.Working)
            {
                Debug.LogErrorFormat("[BaseCommandDispatcher] not in working state: {0}", state);
                return false;
            }
            return true;
        }

    }
}
