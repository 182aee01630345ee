/*
 * Drives a socket-backed command dispatcher that owns one NetworkController. It subscribes to the
 * controller's message, open and error events, and unsubscribes in Dispose. Initialisation opens
 * the connection and reports completion only when the open event arrives, so init finishes
 * asynchronously. Outgoing requests are dumped to JSON with TinyJSON and sent. Incoming text is
 * loaded into a ProxyObject, wrapped in a ResponseContainer with the parse context, and handed to
 * OnMessageRecieved. Parse and handling failures become ServerJsonParsing errors.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Dto.Request;
using CasualPoker.Network;
using CasualPoker.Dto;
using CasualPoker.Network.Requests;
using TinyJSON;
using CasualPoker.Network.Responses;
using UnityEngine;

namespace CasualPoker.Dispatcher
{
    public class NetworkCommandDispatcher : BaseCommandDispatcher
    {
        private NetworkController _networkController;

        public NetworkCommandDispatcher(string serverAddress)
        {
            _networkController = new NetworkController(serverAddress);
            _networkController.OnMessageReceived += MessageReceivedHandler;
            _networkController.OnConnectionOpened += ConnectionOpenedHandler;
            _networkController.OnError += ErrorHandler;
        }

        /// <summary>
        /// The network controller itself serves as the ping sender. After Dispose this returns
        /// null.
        /// </summary>
        public override IPingSender pingSender
        {
            get { return _networkController; }
        }

        /// <summary>
        /// base.Dispose runs first, then the handlers are detached before the controller is
        /// disposed, so no event reaches this object during or after teardown. The field is nulled,
        /// so any later call that uses the controller throws.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _networkController.OnMessageReceived -= MessageReceivedHandler;
            _networkController.OnConnectionOpened -= ConnectionOpenedHandler;
            _networkController.OnError -= ErrorHandler;

            _networkController.Dispose();
            _networkController = null;
        }

        /// <summary>
        /// Completion is signalled later by ConnectionOpenedHandler, not by this call returning.
        /// </summary>
        protected override void InternalInit()
        {
            _networkController.OpenConnection();
        }

        protected override void SendRequest(RequestContainer rc)
        {
            // NoTypeHints leaves TinyJSON's type metadata out of the output, so the payload holds
            // only the container's own data.
            string json = JSON.Dump(rc, EncodeOptions.NoTypeHints);
            LogTransferData(json);
            _networkController.SendJson(json);
        }

        protected override void InternalReset()
        {
            _networkController.CloseConnection();
        }

        /// <summary>
        /// Writes every sent and received payload to the log in debug builds only. It is virtual so
        /// a subclass can redirect or silence this.
        /// </summary>
        protected virtual void LogTransferData(string data)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log(data);
            }
        }

        private void ConnectionOpenedHandler()
        {
            CallInitComplete();
        }

        /// <summary>
        /// The exception object is discarded. Every socket error maps to the same Socket code.
        /// </summary>
        private void ErrorHandler(Exception e)
        {
            errorHandler.HandleError(Logic.Controllers.Errors.E_ErrorCode.Socket);
        }

        private void MessageReceivedHandler(string json)
        {
            LogTransferData(json);

            // The try also covers OnMessageRecieved, so an exception thrown while handling a
            // message is reported as ServerJsonParsing unless a handler further down catches it
            // first.
            try
            {
                var proxyObject = JSON.Load(json) as ProxyObject;
                var container = new ResponseContainer(parseContext, proxyObject);
                OnMessageRecieved(container);
            }
            catch (Exception e)
            {
                errorHandler.HandleError(Logic.Controllers.Errors.E_ErrorCode.ServerJsonParsing);
                Debug.LogException(e);
            }
        }
    }
}
