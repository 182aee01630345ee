/*
 * Caches textures by URL with reference counts, in a singleton. Callers get a texture with
 * TryRetainTexture or SaveAndRetainTexture, and each retain must be matched by one ReleaseTexture.
 * When a save pushes the cache past 101 entries, one entry with a zero count is evicted and its
 * texture destroyed. Reset destroys unused textures and empties the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ImageStorage : Singleton<ImageStorage>
{
    const int NORMAL_MEMORY_COUNT = 101;

    class TexData
    {
        public Texture2D texture;
        public int useCounter;
    }

    int _maxStoreCount;
    Dictionary<string, TexData> _images;

    public ImageStorage()
    {
        _maxStoreCount = NORMAL_MEMORY_COUNT;
        _images = new Dictionary<string, TexData>();
    }

    public bool HasTexture(string url)
    {
        return _images.ContainsKey(url);
    }

    public Texture2D TryRetainTexture(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return null;
        }
        TexData data;
        // A hit adds a reference. A miss, or a null or empty url, returns null and changes no
        // count.
        if (_images.TryGetValue(url, out data))
        {
            data.useCounter++;
            return data.texture;
        }
        return null;
    }

    public void SaveAndRetainTexture(string url, Texture2D tex)
    {
        TexData data;
        // If the url is already cached, the new tex is not stored. The cached texture keeps its
        // place and gets one more reference.
        if (_images.TryGetValue(url, out data))
        {
            Debug.LogWarning("[ImageStorage] already contains image for url: " + url);
            data.useCounter++;
        }
        else
        {
            data = new TexData();
            data.texture = tex;
            data.useCounter = 1;
            _images[url] = data;
            // At most one entry is evicted per save, and only if some entry has a zero count. If
            // every texture is in use, the cache stays above the limit.
            if (_images.Count > _maxStoreCount)
            {
                string freeTex = FindFreeTexture();
                if (freeTex != null)
                {
                    DestroyTexture(freeTex);
                }
            }
        }
    }

    public void ReleaseTexture(string url)
    {
        // The indexer throws KeyNotFoundException for an unknown url. The count is not stopped at
        // zero.
        TexData data = _images[url];
        data.useCounter--;
    }

    void DestroyTexture(string url)
    {
        TexData data = _images[url];
        UnityEngine.Object.Destroy(data.texture);
        _images.Remove(url);
    }

    private string FindFreeTexture()
    {
        foreach (var pair in _images)
        {
            if (pair.Value.useCounter == 0)
            {
                return pair.Key;
            }
        }
        return null;
    }

    public void Reset()
    {
        // Textures that are still retained are dropped from the cache here but not destroyed.
        foreach (var pair in _images)
        {
            if (pair.Value.useCounter == 0)
            {
                UnityEngine.Object.Destroy(pair.Value.texture);
            }
        }
        _images.Clear();
    }
}
