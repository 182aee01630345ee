// Stand-in for BestHTTP's WebSocket (BestHTTP.WebSocket): a real text WebSocket client over System.Net.WebSockets; events arrive on the engine's frame loop.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    /// <summary>
    /// Connects on Open, reads text messages on a background task and hands every event to the
    /// frame loop through EngineHost.Post. Sends go out one after another, in call order.
    /// </summary>
    public class WebSocket
    {
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        private readonly Uri _uri;
        private readonly ClientWebSocket _client = new ClientWebSocket();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly object _sendLock = new object();
        private Task _sendChain = Task.FromResult(0);
        private bool _isOpen;
        private volatile bool _closing;
        private bool _finished;

        public WebSocket(Uri uri)
        {
            _uri = uri;
            InternalRequest = new HTTPRequest();
        }

        public HTTPRequest InternalRequest { get; private set; }

        /// <summary>True from OnOpen until Close, OnClosed or OnError (as seen on the frame loop).</summary>
        public bool IsOpen
        {
            get { return _isOpen; }
        }

        public void Open()
        {
            InternalRequest.State = HTTPRequestStates.Processing;
            Task.Run(Run);
        }

        /// <summary>Queues a text message; on a socket that is not open it is dropped.</summary>
        public void Send(string message)
        {
            if (!_isOpen)
            {
                return;
            }

            var bytes = new ArraySegment<byte>(Encoding.UTF8.GetBytes(message));
            lock (_sendLock)
            {
                _sendChain = _sendChain.ContinueWith(_ => SendNow(bytes)).Unwrap();
            }
        }

        /// <summary>Starts the closing handshake; OnClosed follows once the server agrees.</summary>
        public void Close()
        {
            // The close always carries code 1000 and the reason "Bye!", as BestHTTP's Close
            // without arguments does; this stub has no counterpart to BestHTTP's Close that takes
            // a code and a message.
            _isOpen = false;
            _closing = true;
            Task.Run(async () =>
            {
                try
                {
                    await _sendChain.ConfigureAwait(false);
                    await _client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Bye!", CancellationToken.None).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // Already closed or failed: the receive loop reports the end.
                    _cancel.Cancel();
                }
            });
        }

        private async Task Run()
        {
            try
            {
                await _client.ConnectAsync(_uri, _cancel.Token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Finish(() =>
                {
                    InternalRequest.State = _closing ? HTTPRequestStates.Aborted : HTTPRequestStates.Error;
                    if (!_closing && OnError != null) OnError(this, e);
                });
                return;
            }

            EngineHost.Post(() =>
            {
                InternalRequest.State = HTTPRequestStates.Processing;
                // The upgrade response is made up here: it is always a fixed 101 with "Switching
                // Protocols", whatever the server sent, while BestHTTP fills Response from the
                // server's actual reply.
                InternalRequest.Response = new HTTPResponse { StatusCode = 101, Message = "Switching Protocols" };
                if (_closing) return;
                _isOpen = true;
                if (OnOpen != null) OnOpen(this);
            });

            await Receive().ConfigureAwait(false);
        }

        private async Task Receive()
        {
            var buffer = new byte[8192];
            var message = new MemoryStream();
            try
            {
                while (true)
                {
                    var result = await _client.ReceiveAsync(new ArraySegment<byte>(buffer), _cancel.Token).ConfigureAwait(false);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        var code = (ushort)(result.CloseStatus ?? WebSocketCloseStatus.Empty);
                        var reason = result.CloseStatusDescription ?? string.Empty;
                        if (_client.State == WebSocketState.CloseReceived)
                        {
                            await _client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
                        }
                        Finish(() =>
                        {
                            InternalRequest.State = HTTPRequestStates.Finished;
                            if (OnClosed != null) OnClosed(this, code, reason);
                        });
                        return;
                    }

                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage) continue;

                    // Binary frames are read and dropped; the callers only take text.
                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        var text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
                        EngineHost.Post(() =>
                        {
                            if (!_finished && OnMessage != null) OnMessage(this, text);
                        });
                    }
                    message.SetLength(0);
                }
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        private async Task SendNow(ArraySegment<byte> bytes)
        {
            try
            {
                await _client.SendAsync(bytes, WebSocketMessageType.Text, true, _cancel.Token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        /// <summary>A failure after Close counts as the close itself.</summary>
        private void Fail(Exception e)
        {
            Finish(() =>
            {
                if (_closing)
                {
                    InternalRequest.State = HTTPRequestStates.Aborted;
                    if (OnClosed != null) OnClosed(this, (ushort)WebSocketCloseStatus.NormalClosure, string.Empty);
                }
                else
                {
                    InternalRequest.State = HTTPRequestStates.Error;
                    if (OnError != null) OnError(this, e);
                }
            });
        }

        /// <summary>Runs the last event on the frame loop, once, and releases the socket.</summary>
        private void Finish(Action lastEvent)
        {
            EngineHost.Post(() =>
            {
                if (_finished) return;
                _finished = true;
                _isOpen = false;
                _cancel.Cancel();
                _client.Dispose();
                lastEvent();
            });
        }
    }
}
