/*
 * Caches each downloaded image as a DataItem keyed by its URL. GetDataItem answers from the cache
 * at once; otherwise it queues the callback under the URL and starts a coroutine download only
 * when none is already running for that URL. When the download ends, all callbacks queued for the
 * URL get the same item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Prirofen.Tools.NetAssetManager
{
    /// <summary>
    /// A downloaded asset, kept by its URL.
    /// </summary>
    public class DataItem
    {
        public string url;
        public Texture2D texture;

        /// <summary>
        /// Puts the downloaded picture on the Image as a sprite.
        /// </summary>
        public void SetImageSprite(Image image)
        {
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            sprite.name = url;
            image.sprite = sprite;
        }
    }

    /// <summary>
    /// Downloads assets by URL once, and hands every caller the same item.
    /// </summary>
    public class NetAssetManager : MonoSingleton<NetAssetManager>
    {
        private readonly Dictionary<string, DataItem> items = new Dictionary<string, DataItem>();
        private readonly Dictionary<string, Action<DataItem>> waiting = new Dictionary<string, Action<DataItem>>();

        public void GetDataItem(string url, Action<DataItem> callback)
        {
            DataItem item;
            if (items.TryGetValue(url, out item))
            {
                callback(item);
                return;
            }
            Action<DataItem> callbacks;
            bool downloading = waiting.TryGetValue(url, out callbacks);
            // Delegate + appends this callback to any already queued; when none is queued, null +
            // callback is just callback, so a second caller for a URL still downloading joins the
            // first download.
            waiting[url] = callbacks + callback;
            if (!downloading)
            {
                StartCoroutine(Download(url));
            }
        }

        private IEnumerator Download(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            Action<DataItem> callbacks = waiting[url];
            // The queue is dropped before the error check, so after a failed download its
            // callbacks are not called, and a later GetDataItem starts a new download.
            waiting.Remove(url);
            if (www.error != null)
            {
                Debug.LogError("NetAssetManager: download failed " + url + " " + www.error);
                yield break;
            }
            // The 2x2 size is only a starting size, because LoadImageIntoTexture resizes the
            // texture to the downloaded image.
            DataItem item = new DataItem { url = url, texture = new Texture2D(2, 2) };
            www.LoadImageIntoTexture(item.texture);
            items[url] = item;
            callbacks(item);
        }
    }
}
