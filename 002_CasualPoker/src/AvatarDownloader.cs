using System;
using System.Collections;
using System.Collections.Generic;
using NorleTia;
using UnityEngine;


/// <summary>
/// Downloads one image into a UITexture through the owner's coroutine and reports an error string,
/// or null on success.
/// </summary>
public class AvatarDownloader
{
    /// <summary>
    /// Cache of the downloaded avatar
    /// </summary>
    private Dictionary<string, WWW> _cache;

    /// <summary>
    /// Url of the image
    /// </summary>
    public string url { get; private set; }

    private readonly MonoBehaviour owner;
    private readonly UITexture avatar;

    private Action<string> _onComplete;

    /// <summary>
    ///  Coroutine object
    /// </summary>
    private Coroutine download;

    /// <summary>
    /// The cache may be null, and then nothing is cached. A shared cache stores WWW objects still
    /// in progress, so parallel requests for the same URL share one download.
    /// </summary>
    public AvatarDownloader(MonoBehaviour owner, UITexture avatar, string url, Action<string> onComplete, Dictionary<string, WWW> cache)
    {
        if (owner == null)
        {
            throw new ArgumentNullException("owner");
        }

        if (avatar == null)
        {
            throw new ArgumentNullException("avatar");
        }

        // Throws on a malformed URL. Only the url property is normalised; the download and the
        // cache key use the raw string.
        this.url = new Uri(url).ToString();
        this.owner = owner;
        this.avatar = avatar;
        _onComplete = onComplete;
        this._cache = cache;

        // The download starts immediately. A downloader lives for one attempt.
        this.download = owner.StartCoroutine(this.DownloadImage(url));
    }

    /// <summary>
    /// Stop the download. Can't be restarted
    /// </summary>
    public void Stop()
    {
        if (this.download != null && this.owner != null)
        {
            this.owner.StopCoroutine(download);
            // A stopped downloader never calls onComplete.
            this.download = null;
        }
    }

    /// <param name="url"> Url of the image to download</param>
    IEnumerator DownloadImage(string url)
    {

        // Hidden until a texture is ready, so the previous image is not shown while this one
        // loads.
        avatar.gameObject.SetActive(false);

        WWW www;

        // Check if we have already downloaded it or not
        if (this._cache == null || !this._cache.TryGetValue(url, out www))
        {
            Log.Write("AvatarDownloader", "DownloadImage: " + url);
            www = new WWW(url);
            if (this._cache != null)
            {
                _cache.Add(url, www);
            }
        }

        // Wait until the avatar is donwloaded
        yield return www;

        if (www.error == null && www.texture != null)
        {
            avatar.mainTexture = www.texture;
            avatar.gameObject.SetActive(true);
            avatar.enabled = true;

            _onComplete.Fire(null);
        }
        else
        {
            // Failed entries are evicted, so a retry makes a new request and does not reuse the
            // error.
            if (this._cache != null)
                _cache.Remove(url);
            _onComplete.Fire(www.error);
        }
    }
}
