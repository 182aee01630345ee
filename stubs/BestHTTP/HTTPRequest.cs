// Stand-in for BestHTTP's HTTPRequest, HTTPResponse and HTTPRequestStates (BestHTTP): the state of a WebSocket's opening request.
namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    /// <summary>The HTTP request that opens a WebSocket: its state and, once answered, its response.</summary>
    public class HTTPRequest
    {
        public HTTPRequestStates State { get; internal set; }

        /// <summary>Null until the server has answered the upgrade.</summary>
        public HTTPResponse Response { get; internal set; }
    }

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }

        public string Message { get; internal set; }
    }
}
