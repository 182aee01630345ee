/*
 * Unity component that shows an avatar loaded from a URL. The configured option decides when the
 * download starts: at start, on enable, on becoming visible, or never. Setting url at runtime
 * restarts or clears the download. Each download runs as an AvatarDownloader coroutine that uses
 * one static cache of WWW requests shared by all instances, so a URL already requested is not
 * fetched again. The default view and the loading animation show while loading. On completion
 * either the avatar or the default view is shown, and some errors start a new download.
 */
using System;
using UnityEngine;

namespace CasualPoker.Social
{
    /// <summary>
    /// UIComponent for loading avatar image from the net.
    /// </summary>
    public class AvatarImage : MonoBehaviour
    {
        /// <summary>
        /// Keyed by URL and shared by every AvatarImage; AvatarDownloader removes an entry when its
        /// request fails.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, WWW> _cache = new System.Collections.Generic.Dictionary<string, WWW>();

        public enum UpdateOptions
        {
            /// <summary>
            /// Never update avatar in component.            
            /// </summary>
            Never,

            /// <summary>
            /// Update avatar on start state
            /// </summary>
            OnStart,

            /// <summary>
            /// Update avatar on enable state
            /// </summary>
            OnEnable,

            /// <summary>
            /// Update avatar if component became visile
            /// </summary>
			OnBecameVisible
        }

        [SerializeField]
        protected UITexture _avatar;

        [SerializeField]
        protected GameObject _defaultView;

        [SerializeField]
        protected GameObject _downloadAnimation;

        [SerializeField]
        protected string _url;

        [SerializeField]
        protected UpdateOptions _whenUpdate;

        private AvatarDownloader _downloader;

        public string url
        {
            get { return _url; }
            set
            {
                // Assigning the current URL again changes nothing and does not restart the
                // download.
                if (_url == value)
                {
                    return;
                }
                _url = value;

                if (_url.IsNullOrEmpty())
                {
                    if (this._defaultView != null)
                    {
                        this._defaultView.SetActive(true);
                    }
                    if (this._downloadAnimation != null)
                    {
                        this._downloadAnimation.SetActive(false);
                    }
                    // Stop leaves _downloader non-null, so a later Download without refresh
                    // returns early until the url is set again.
                    if (_downloader != null)
                        _downloader.Stop();

                    if (this._avatar != null)
                    {
                        this._avatar.gameObject.SetActive(false);
                    }
                }
                else if (gameObject.activeInHierarchy)
                {
                    Download(true);
                }
            }
        }

        void Start()
        {
            if (_whenUpdate == UpdateOptions.OnStart)
            {
                Download();
            }
        }

        void OnEnable()
        {
            if (_whenUpdate == UpdateOptions.OnEnable)
            {
                Download();
            }
        }

        void OnBecameVisible()
        {
            if (_whenUpdate == UpdateOptions.OnBecameVisible)
            {
                Download();
            }
        }

        private void OnStartDownload()
        {
            if (this._defaultView != null)
            {
                this._defaultView.SetActive(true);
            }
            if (this._downloadAnimation != null)
            {
                this._downloadAnimation.SetActive(true);
            }
            if (this._avatar != null)
            {
                this._avatar.gameObject.SetActive(true);
            }
        }

        private void OnDownloadComplete(string error)
        {
            bool needReplyDownload = false;

            if (!error.IsNullOrEmpty())
            {
                //Проверим, что ошибка о проблеме с соединением, требующая повтории загрузки (проблема возникает часто при подключение через общественный wifi)
                bool isNetworkError403 = error.Contains("403");

                if (!isNetworkError403)
                {
                    Debug.LogError("Network problem: " + isNetworkError403);
                }
                // Retries unless the error contains "404", "SSL" or "403". For example, a timeout
                // message starts a new download immediately, and it uses the same cache entry that
                // AvatarDownloader has already removed.
                needReplyDownload = !error.Contains("404") && !error.Contains("SSL") && !isNetworkError403;
            }

            if (this._defaultView != null)
            {
                // Shown only on error, so a successful load hides the placeholder.
                this._defaultView.SetActive(!error.IsNullOrEmpty());
            }
            if (this._downloadAnimation != null)
            {
                this._downloadAnimation.SetActive(false);
            }
            if (this._avatar != null)
            {
                this._avatar.gameObject.SetActive(error.IsNullOrEmpty());
            }

            if (needReplyDownload)
            {
                Download(true);
            }
        }

        /// <summary>
        /// Without refresh, any existing downloader, even a finished one, blocks a new download, so
        /// lifecycle triggers start one at most once per component. Refresh stops the old download
        /// before creating a new one.
        /// </summary>
        public void Download(bool refresh = false)
        {
            if (_url.IsNullOrEmpty())
            {
                return;
            }
            if (_downloader != null)
            {
                if (!refresh)
                {
                    return;
                }
                else
                {
                    _downloader.Stop();
                }
            }
            // Turns the avatar object on, but AvatarDownloader deactivates it again at once and
            // shows it only once the texture has arrived.
            OnStartDownload();
            _downloader = new AvatarDownloader(this, _avatar, _url, OnDownloadComplete, _cache);
        }
    }
}
