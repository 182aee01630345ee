// Stand-in for the CasualPoker game server: the WebSocket loop on 127.0.0.1; commands are answered by CommandHandler.
using System;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public static class Program
    {
        private const string PING = "PING";
        private const string PONG = "PONG";

        /// <summary>
        /// GameServer PORT [STATE_FILE]; the state file may also come from GAMESERVER_STATE.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GameServer PORT [STATE_FILE]");
                return 2;
            }
            int port = int.Parse(args[0]);
            string statePath = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAMESERVER_STATE");
            if (string.IsNullOrEmpty(statePath))
            {
                statePath = Path.Combine(AppContext.BaseDirectory, "users.json");
            }
            var handler = new CommandHandler(Path.Combine(AppContext.BaseDirectory, "data.json"), statePath);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("GameServer listening on ws://127.0.0.1:" + port);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Serve(context, handler));
            }
        }

        private static async Task Serve(HttpListenerContext context, CommandHandler handler)
        {
            if (!context.Request.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }
            WebSocket socket = null;
            try
            {
                socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                while (socket.State == WebSocketState.Open)
                {
                    string message = await ReceiveText(socket);
                    if (message == null)
                    {
                        break;
                    }
                    string reply = message == PING ? PONG : handler.Handle(message);
                    if (reply != null)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                }
                if (socket.State == WebSocketState.CloseReceived)
                {
                    await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection closed: " + e.Message);
            }
            finally
            {
                if (socket != null)
                {
                    socket.Dispose();
                }
            }
        }

        /// <summary>
        /// One whole text message, or null when the client closes.
        /// </summary>
        private static async Task<string> ReceiveText(WebSocket socket)
        {
            var buffer = new byte[8192];
            using (var stream = new MemoryStream())
            {
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return null;
                    }
                    stream.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        return Encoding.UTF8.GetString(stream.ToArray());
                    }
                }
            }
        }
    }
}
