/*
 * Wraps the base command dispatcher so every outgoing request carries the current session id, and
 * offers it to controllers through ICommandDispatcher. StartSession sends the start request with
 * no session id and with the device locale. The StartSession response stores the returned sid and
 * raises SessionStartedEvent. Requests sent before that response go out with a null session id.
 * Handler registration goes straight to the wrapped dispatcher.
 */
using System;
using CasualPoker.Dispatcher;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Main;

using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Controllers
{
    public class SessionCommandDispatcher : ICommandDispatcher
    {
        readonly BaseCommandDispatcher _commandDispatcher;
        readonly string _defaultCommunicationLocale;
        
        string _sessionId;

        public SessionCommandDispatcher(BaseCommandDispatcher cd, string defaultCommunicationLocale) 
        {
            _commandDispatcher = cd;
            _defaultCommunicationLocale = defaultCommunicationLocale;
            
            _commandDispatcher.RegisterCommandHandler(EClientCommand.StartSession, HandleAnswer);
            _commandDispatcher.RegisterCommandHandler(EClientCommand.CommandOk, HandleOkResponse);
        }
        
        /// <summary>
        /// True once a non-empty sid has been received.
        /// </summary>
        public bool hasSession => !string.IsNullOrEmpty(_sessionId);
        public string sessionId => _sessionId;

        /// <summary>
        /// Set only by OnAuthorizationComplete and never reset here.
        /// </summary>
        public bool hasAuthorization { get; private set; }

        public event Action SessionStartedEvent;
        public event Action OnOkResponse;
        
        public void StartSession()
        {
            _commandDispatcher.SendCommand(new SessionStartRequestDto()
            {
                deviceLang = _defaultCommunicationLocale
            }, null); 
        }
        
        public ICommandRegistrator commandRegistrator => _commandDispatcher;

        public void SendCommand(BaseRequestDto br)
        {
            _commandDispatcher.SendCommand(br, _sessionId);
        }

        public void OnAuthorizationComplete()
        {
            hasAuthorization = true;
        }
        
        void HandleAnswer(ResponseDto responseDto)
        {
            StartSessionResponseDto r = responseDto as StartSessionResponseDto;
            _sessionId = r.sid;
            SessionStartedEvent?.Fire();
        }

        /// <summary>
        /// Every CommandOk response raises OnOkResponse, with no payload.
        /// </summary>
        void HandleOkResponse(ResponseDto dto)
        {
            OnOkResponse?.Fire();
        }
    }
}
