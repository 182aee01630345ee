// Stand-in helper for Unity's web requests (UnityEngine): real HTTP on a worker; the result is handed to the frame loop.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
    internal static class HttpFetch {
        private static readonly HttpClient s_client = new HttpClient();

        internal struct Result {
            public long status;
            public byte[] body;
            /// <summary>Set when no HTTP answer came (connection, name or timeout failure).</summary>
            public string networkError;
        }

        /// <summary>Sends the request; onDone runs on the frame loop through EngineHost.Post.</summary>
        internal static void Send(HttpRequestMessage request, int timeoutSeconds, CancellationToken token, Action<Result> onDone) {
            Task.Run(async () => {
                var result = new Result();
                try {
                    using (var cts = CancellationTokenSource.CreateLinkedTokenSource(token)) {
                        if (timeoutSeconds > 0) { cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds)); }
                        using (var response = await s_client.SendAsync(request, cts.Token).ConfigureAwait(false)) {
                            result.status = (long)response.StatusCode;
                            result.body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }
                    }
                } catch (OperationCanceledException) {
                    result.networkError = token.IsCancellationRequested ? "Request aborted" : "Request timeout";
                } catch (Exception e) {
                    var inner = e;
                    while (inner.InnerException != null) { inner = inner.InnerException; }
                    result.networkError = inner.Message;
                } finally {
                    request.Dispose();
                }
                EngineHost.Post(() => onDone(result));
            });
        }

        internal static string HttpErrorText(long status) { return "HTTP/1.1 " + status + " " + ((System.Net.HttpStatusCode)status); }
    }
}
