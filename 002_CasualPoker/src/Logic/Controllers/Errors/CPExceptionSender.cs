/*
 * Sends queued exception reports through the game dispatcher, one at a time. Send subscribes to
 * the dispatcher's OK response before sending the logs request. The first OK response then
 * unsubscribes and reports completion to the queue. Setting a dispatcher retries the next queued
 * item, and removing it drops the subscription and resets the queue state.
 */
using System.Collections.Generic;
using NorleTia.ErrorHandling;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Logic.Controllers.Dispatcher;

namespace CasualPoker.Logic.Controllers.Errors {
    public class CPExceptionSender : QueueExceptionSender, IDispatcherHolder {
        private ICommandDispatcher _dispatcher;

        public bool requireAuthorization { get { return false; } }

        public void SetDispatcher(ICommandDispatcher dispatcher) {
            _dispatcher = dispatcher;
            TryToSendNextData();
        }

        public void ResetDispatcherField() {
            if (_dispatcher != null) {
                _dispatcher.OnOkResponse -= OnOkResponse;
                _dispatcher = null;
                ResetState();
            }
        }

        protected override void Send(Dictionary<string, object> data) {
            _dispatcher.OnOkResponse += OnOkResponse;
            _dispatcher.SendCommand(new SendLogsRequestDto(data));
        }

        protected override bool isReadyToSend { get { return _dispatcher != null; } }

        private void OnOkResponse() {
            _dispatcher.OnOkResponse -= OnOkResponse;
            OnSendComplete();
        }
    }
}
