/*
 * A version counter discards stale loads. Each LoadRes increments __loadVersion and carries its
 * own value, and __OnLoaded delivers only while that value still matches. When loads overlap, only
 * the latest reaches the handler, and Destroy increments the version so a pending load delivers
 * nothing. In async mode a coroutine on GameRoot waits one frame, but the load itself is always
 * Resources.Load.
 */
using System.Collections;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 资源加载器：异步时下一帧回调，同步时立即回调
    /// </summary>
    public class AsyncSource
    {
        /// <summary>
        /// 加载完成
        /// </summary>
        public delegate void OnLoadComplete(Object asset);

        /// <summary>
        /// 是否异步加载
        /// </summary>
        public static bool IsAsyncLoad { get; set; }

        public OnLoadComplete loadCompleteHandler;
        private object __owner;
        private int __loadVersion;

        public AsyncSource(object owner)
        {
            __owner = owner;
        }

        public void LoadRes(string url)
        {
            // Example: async LoadRes("a") gets version 1, and LoadRes("b") gets 2 before the next
            // frame; the "a" coroutine then sees 1 ≠ 2 and drops its result.
            int version = ++__loadVersion;
            if (IsAsyncLoad) GameRoot.instance.StartCoroutine(__LoadNextFrame(url, version));
            else __OnLoaded(url, version);
        }

        private IEnumerator __LoadNextFrame(string url, int version)
        {
            yield return null;
            __OnLoaded(url, version);
        }

        private void __OnLoaded(string url, int version)
        {
            if (version != __loadVersion || loadCompleteHandler == null) return;
            // Loaded as a GameObject; a path with nothing there hands null to the handler.
            loadCompleteHandler(Resources.Load<GameObject>(url));
        }

        /// <summary>
        /// 放弃未完成的加载
        /// </summary>
        public void Destroy()
        {
            ++__loadVersion;
            loadCompleteHandler = null;
        }
    }
}
