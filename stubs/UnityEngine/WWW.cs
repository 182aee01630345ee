// Stand-in for Unity's WWW (UnityEngine): a real HTTP GET; coroutines wait on it until it is done.
using System;
using System.Net.Http;
using System.Threading;

namespace UnityEngine {
    public class WWW : CustomYieldInstruction, IDisposable {
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private byte[] _bytes;
        private Texture2D _texture;

        public WWW(string url) {
            this.url = url;
            HttpFetch.Send(new HttpRequestMessage(HttpMethod.Get, url), 0, _cancel.Token, OnDone);
        }

        private void OnDone(HttpFetch.Result r) {
            if (isDone) { return; }
            _bytes = r.body ?? new byte[0];
            if (r.networkError != null) {
                error = r.networkError;
            } else if (r.status >= 400) {
                error = r.status + " " + ((System.Net.HttpStatusCode)r.status);
            }
            isDone = true;
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get { return _bytes ?? new byte[0]; } }

        /// <summary>The downloaded picture (its size read from the data); null while not done.</summary>
        public Texture2D texture {
            get {
                if (!isDone) { return null; }
                // This stub makes the texture once and keeps it, unlike Unity's WWW, which makes a
                // new Texture2D on every read of this property.
                if (_texture == null) {
                    _texture = new Texture2D(2, 2);
                    _texture.LoadImage(bytes);
                }
                return _texture;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() {
            if (!isDone) {
                _cancel.Cancel();
                error = "WWW was disposed";
                isDone = true;
            }
        }
    }
}
