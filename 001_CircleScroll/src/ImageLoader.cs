/*
 * Shows one remote image in an NGUI texture, with a default image as fallback. LoadPhoto first
 * asks ImageStorage for a cached texture; otherwise it hooks OnWwwUpdate to EventDispatcher's
 * update event. That handler waits for a shared download slot, runs the request, decodes the bytes
 * and stores the texture. FinishPhotoLoading then picks the image or the default, removes the
 * loading animation and calls Reset, which unhooks the handler, disposes the request and fires the
 * caller's callback once. ReleaseTexture hands the previous texture back to the storage before a
 * new url is taken.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class ImageLoader : MonoBehaviour
{
    [SerializeField]
    protected Transform _loadPhotoContainer;

    [SerializeField]
    protected Transform _loadingPhotoPrefab;

    [SerializeField]
    protected UITexture _image;

    [SerializeField]
    protected GameObject _defaultImage;

    /// <summary>
    /// Counts live requests across all loaders. With MAX_WWW_COUNT at 1, one download runs at a
    /// time and the other loaders keep polling.
    /// </summary>
    private static int s_wwwCounter;
    private const int MAX_WWW_COUNT = 1;

    private Transform _loadAnim;
    private string _url;
    private UnityWebRequest _www;
    private Action _onFinishExternal;

    /// <summary>
    /// True only once a request exists; a loader still waiting for a slot has _url set but no
    /// request.
    /// </summary>
    private bool inProgress { get { return _www != null; } }

    /// <summary>
    /// Any pending callback is fired through FinishPhotoLoading and Reset.
    /// </summary>
    public void ShowDefaultImage()
    {
        ReleaseTexture();
        FinishPhotoLoading(null);
    }

    public void LoadPhoto(string url, Action callback = null)
    {
        // Asking again for the url already shown or loading does nothing, and the new callback is
        // not stored.
        if (_url == url)
        {
            return;
        }

        // Reset fires the previous callback before the new one is stored. A loader still waiting
        // for a download slot has no request yet but is still polling, so a set url counts too.
        if (inProgress || _url != null)
        {
            Reset();
        }

        ReleaseTexture();
        _url = url;
        _onFinishExternal = callback;

        // A null or empty url shows the default image and fires the callback at once.
        if (string.IsNullOrEmpty(_url))
        {
            FinishPhotoLoading(null);
            return;
        }

        // A loading animation takes the default image's place while the load runs. Without a
        // prefab, the default image stays visible until the load ends.
        if (_loadAnim == null && _loadingPhotoPrefab != null)
        {
            _loadAnim = _loadPhotoContainer.AddChildSimple(_loadingPhotoPrefab, true, true);
            _defaultImage.SetActive(false);
        }
        else
        {
            _defaultImage.SetActive(true);
        }

        // A texture already held by the storage finishes the load at once, with no download.
        var texture = ImageStorage.instance.TryRetainTexture(_url);
        if (texture != null)
        {
            FinishPhotoLoading(texture);
        }
        else
        {
            _image.gameObject.SetActive(false);
            EventDispatcher.instance.OnUpdate += OnWwwUpdate;
        }
    }

    private void OnWwwUpdate()
    {
        if (_www == null)
        {
            // Waits without a request while the shared slot is taken; the slot is counted before
            // sending.
            if (s_wwwCounter >= MAX_WWW_COUNT)
            {
                return;
            }

            _www = UnityWebRequest.Get(_url);
            s_wwwCounter++;
            _www.SendWebRequest();
        }

        if (!_www.isDone)
        {
            return;
        }

        Texture2D texture = null;
        // Network or HTTP errors leave texture null, so the default image is shown.
        if (_www.isNetworkError || _www.isHttpError)
        {
            Debug.LogWarning("[ImageLoader] load photo error: " + _www.error);
        }
        else if (_www.downloadHandler.isDone)
        {
            try
            {
                var bytes = _www.downloadHandler.data;
                texture = new Texture2D(1, 1);
                // LoadImage resizes the 1x1 texture to the decoded size; passing true marks it
                // non-readable, which drops its CPU-side copy.
                var ok = texture.LoadImage(bytes, true);
                if (ok)
                {
                    // A decoded image of exactly 8 by 8 pixels is discarded, like a failed decode.
                    if (IsBadTexture(texture))
                    {
                        Destroy(texture);
                        Debug.LogWarning("[ImageLoader] bad texture: " + _www.url);
                        texture = null;
                    }
                }
                else
                {
                    Destroy(texture);
                    Debug.LogWarning("[ImageLoader] can't load texture: " + _www.url);
                    texture = null;
                }
            }
            catch (Exception e)
            {
                // A decoding exception is logged and treated as a failed load.
                Debug.LogException(e);
                texture = null;
            }
        }

        if (texture != null)
        {
            // Only a good texture is stored, under the url it was requested with.
            ImageStorage.instance.SaveAndRetainTexture(_url, texture);
        }

        FinishPhotoLoading(texture);
    }

    private void FinishPhotoLoading(Texture2D texture)
    {
        // Afterwards, exactly one of the image and the default image is active.
        _defaultImage.SetActive(texture == null);
        _image.gameObject.SetActive(texture != null);
        if (texture != null)
        {
            TextureSizeClip.UpdateImage(_image, texture);
        }

        if (_loadAnim != null)
        {
            Destroy(_loadAnim.gameObject);
            _loadAnim = null;
        }

        // Stops polling and fires the callback. _url stays set, so a repeat LoadPhoto of the same
        // url is ignored.
        Reset();
    }

    /// <summary>
    /// Stops the download and fires any pending callback, but keeps the url and the texture.
    /// </summary>
    private void OnDisable()
    {
        Reset();
    }

    private void OnDestroy()
    {
        Reset();
        // Destruction also hands the texture back to the storage.
        ReleaseTexture();
    }

    private void Reset()
    {
        // The request and the callback are cleared first, so a callback that calls LoadPhoto sees
        // no load in progress and keeps its new callback.
        ClearWWW();
        var onFinish = _onFinishExternal;
        _onFinishExternal = null;
        onFinish.Fire();
    }

    private void ReleaseTexture()
    {
        if (_url != null)
        {
            // The storage release happens only while this image holds a texture and the storage
            // still has the url; a failed load stored nothing, so nothing is released.
            if (ImageStorage.instance.HasTexture(_url) && _image.mainTexture != null)
            {
                _image.mainTexture = null;
                ImageStorage.instance.ReleaseTexture(_url);
            }

            _url = null;
        }
    }

    private void ClearWWW()
    {
        var loop = EventDispatcher.instance;
        if (loop != null)
        {
            loop.OnUpdate -= OnWwwUpdate;
        }

        if (_www != null)
        {
            // Only a loader that owned a request gives its slot back; a loader still waiting never
            // took one.
            s_wwwCounter--;
            _www.Abort();
            _www.Dispose();
            _www = null;
        }
    }

    private static bool IsBadTexture(Texture2D t)
    {
        return t.width == 8 && t.height == 8;
    }
}
