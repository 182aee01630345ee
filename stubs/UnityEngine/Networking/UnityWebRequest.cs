// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): a real HTTP request over System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace UnityEngine.Networking {
    public class UnityWebRequest : IDisposable {
        public const string kHttpVerbGET = "GET";

        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private UnityWebRequestAsyncOperation _operation;

        public UnityWebRequest(string url, string method) {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest() {
            // A second call returns the same operation without sending again, whereas Unity throws
            // an InvalidOperationException when a request that has already been sent is sent
            // again.
            if (_operation != null) { return _operation; }
            _operation = new UnityWebRequestAsyncOperation(this);
            var request = new HttpRequestMessage(new HttpMethod(method), url);
            HttpFetch.Send(request, timeout, _cancel.Token, OnDone);
            return _operation;
        }

        private void OnDone(HttpFetch.Result r) {
            if (isDone) { return; }
            if (r.networkError != null) {
                isNetworkError = true;
                error = r.networkError;
            } else {
                responseCode = r.status;
                if (r.status >= 400) { error = HttpFetch.HttpErrorText(r.status); }
                if (downloadHandler != null) { downloadHandler.Receive(r.body); }
            }
            Finish();
        }

        private void Finish() {
            isDone = true;
            if (_operation != null) { _operation.Complete(); }
        }

        public void Abort() {
            if (isDone || _operation == null) { return; }
            _cancel.Cancel();
            isNetworkError = true;
            error = "Request aborted";
            Finish();
        }

        /// <summary>
        /// Only the cancellation source is released here; by default Unity's Dispose also disposes
        /// the attached download handler, but in this stub DownloadHandler.Dispose is empty anyway.
        /// </summary>
        public void Dispose() { _cancel.Dispose(); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; private set; }
    }

    public class DownloadHandler : IDisposable {
        private byte[] _data;

        public bool isDone { get; private set; }
        public byte[] data { get { return _data; } }

        internal void Receive(byte[] bytes) {
            _data = bytes ?? new byte[0];
            isDone = true;
        }

        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}
