/*
 * Turns server error replies into error codes shown by the error view. Each reply is first offered
 * to the registered custom handlers in the order they were added, and the first one to accept it
 * ends the handling. Otherwise, urgent info replies are mapped by code, and game or exception
 * replies are logged and mapped to a generic server code. Undefined means nothing is shown.
 * OnError is raised when the view reports it has finished showing an error, and the class serves
 * as its own custom handler list.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Main;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Model;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Errors {
    public class ErrorHandler : BaseDispatcherHolder, IErrorHandler, ICustomHandlersList {

        private static readonly CommandType.EClientCommand[] ERROR_COMMANDS = {
            CommandType.EClientCommand.ErrorException,
            CommandType.EClientCommand.ErrorGame,
            CommandType.EClientCommand.ErrorInfoUrgent,
        };

        private readonly IErrorView _errorView;
        private readonly List<ICustomErrorHandler> _customHandlers; 

        public ErrorHandler(IErrorView errorView) {
            _errorView = errorView;
            // The view's completion, not the error reply itself, is what triggers OnError.
            _errorView.OnViewComplete += ViewCompleteHandler;

            _customHandlers = new List<ICustomErrorHandler>();
        }

        public event System.Action OnError;

        public ICustomHandlersList customHandlers { get { return this; } }

        public void HandleError(E_ErrorCode info) {
            _errorView.ShowError(info);
        }

        #region BaseDispatcherHolder implementation
        public override bool requireAuthorization { get { return false; } }

        protected override CommandType.EClientCommand[] commands { get { return ERROR_COMMANDS; } }

        protected override void HandleResponse(ResponseDto dto) {
            E_ErrorCode code = E_ErrorCode.Undefined;
            ErrorResponseDto response = dto as ErrorResponseDto;
            foreach (ICustomErrorHandler handler in _customHandlers) {
                // Custom handlers see only the numeric code; one that returns true keeps the error
                // from the default display.
                if (handler.TryToHandleError(response.code)) { return; }
            }

            switch (response.type) {
                case CommandType.EClientCommand.ErrorInfoUrgent:
                    code = GetInfoUrgentErrorCode(response);
                    break;

                case CommandType.EClientCommand.ErrorGame:
                case CommandType.EClientCommand.ErrorException:
                    PrintErrorDto(response);
                    code = response.type == CommandType.EClientCommand.ErrorGame ? E_ErrorCode.ServerErrorGame : E_ErrorCode.ServerErrorException;
                    break;
            }

            if (code != E_ErrorCode.Undefined) { HandleError(code); }
        }
        #endregion

        #region ICustomHandlersList implementation
        public void AddHandler(ICustomErrorHandler ceh) {
            _customHandlers.Add(ceh);
        }

        public void RemoveHandler(ICustomErrorHandler ceh) {
            _customHandlers.Remove(ceh);
        }
        #endregion

        private void ViewCompleteHandler(E_ErrorCode info) {
            OnError.Fire();
        }

        private static E_ErrorCode GetInfoUrgentErrorCode(ErrorResponseDto errorDto) {
            switch (errorDto.code) {
                // Only codes 100 and 101 are shown; for example, code 100 on an urgent reply maps
                // to Maintenance. Any other code is logged and yields Undefined, so nothing is
                // shown.
                case 100: return E_ErrorCode.Maintenance;
                case 101: return E_ErrorCode.PlayingOnOtherDevice;
                default: 
                    PrintErrorDto(errorDto);
                    return E_ErrorCode.Undefined;
            }
        }

        private static void PrintErrorDto(ErrorResponseDto errorDto) {
            Debug.LogErrorFormat("[{0}] code: {1} message:'{2}'", errorDto.type, errorDto.code, errorDto.message);
        }
    }
}
