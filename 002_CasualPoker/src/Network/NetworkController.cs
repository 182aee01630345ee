/*
 * Wraps a BestHTTP WebSocket to one URL and turns its callbacks into plain C# events.
 * OpenConnection creates a fresh socket and subscribes the handlers. CloseConnection closes the
 * socket if it is open, unsubscribes the handlers and drops the socket. Incoming text equal to
 * PONG raises OnPongReceived and anything else raises OnMessageReceived, so PING and JSON traffic
 * share one socket.
 */
using System;
using BestHTTP.WebSocket;

namespace CasualPoker.Network
{
    public class NetworkController : IPingSender
    {
        public event Action OnConnectionOpened;

        public event Action<string> OnMessageReceived;

        public event Action OnPongReceived;

        public event Action<Exception> OnError;

        private const string PING = "PING";
        private const string PONG = "PONG";

        private readonly string _url;
        private WebSocket _webSocket;

        public NetworkController(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Needs OpenConnection to have run first; before that, or after CloseConnection, the
        /// socket field is null and the call throws NullReferenceException.
        /// </summary>
        public void SendPing() => _webSocket.Send(PING);

        /// <summary>
        /// True only while a socket exists and reports itself open.
        /// </summary>
        public bool isActive => _webSocket != null && _webSocket.IsOpen;

        public void Dispose()
        {
            CloseConnection();
        }

        public void OpenConnection()
        {
            _webSocket = new WebSocket(new Uri(_url));
            // Handlers are attached before Open, so no open, error or message callback is missed.
            _webSocket.OnOpen += ConnectionOpenHandler;
            _webSocket.OnError += ErrorHandler;
            _webSocket.OnMessage += MessageReceivedHandler;
            _webSocket.Open();
        }

        public void SendJson(string json)
        {
            _webSocket.Send(json);
        }

        /// <summary>
        /// Does nothing when there is no socket. A socket that exists but is not open is only
        /// unsubscribed and dropped, without a Close call.
        /// </summary>
        public void CloseConnection()
        {
            if(_webSocket != null)
            {
                // Сообщить серверу о закрытии
                if(_webSocket.IsOpen)
                {
                    _webSocket.Close();
                }
                // Очистить сокет
                ClearSocket();
            }
        }

        private void ConnectionOpenHandler(WebSocket webSocket)
        {
            OnConnectionOpened.Fire();
        }

        private void MessageReceivedHandler(WebSocket webSocket, string message)
        {
            // Exact string comparison: only a message that is exactly PONG counts as a pong.
            if(message == PONG)
            {
                OnPongReceived.Fire();
            }
            else
            {
                OnMessageReceived.Fire(message);
            }
        }

        private void ErrorHandler(WebSocket webSocket, Exception e)
        {
            // When the library passes no exception, one is built from the HTTP response status and
            // message, or from the request state when there is no response, so listeners always
            // receive a non-null exception.
            if(e == null)
            {
                string message;
                if(webSocket.InternalRequest.Response != null)
                {
                    message = string.Format("Response statusCode: {0}, Message: {1}", webSocket.InternalRequest.Response.StatusCode, webSocket.InternalRequest.Response.Message);
                }
                else
                {
                    message = string.Format("Request state: {0}", webSocket.InternalRequest.State);
                }
                e = new Exception(message);
            }
            UnityEngine.Debug.LogWarning("[NetworkController] exception: " + e);
            OnError.Fire(e);
        }

        private void ClearSocket()
        {
            // Unsubscribing before dropping the reference keeps late callbacks from this socket
            // out of the controller's events.
            _webSocket.OnOpen -= ConnectionOpenHandler;
            _webSocket.OnError -= ErrorHandler;
            _webSocket.OnMessage -= MessageReceivedHandler;
            _webSocket = null;
        }
    }
}
