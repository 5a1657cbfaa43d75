using System;
using UnityEngine;

namespace GameUtils
{
    /// <summary>
    /// 游戏工具方法
    /// </summary>
    public static class GameTools
    {
        /// <summary>
        /// 按Resources路径加载资源
        /// </summary>
        public static T GetResource<T>(string path) where T : UnityEngine.Object
        {
            return Resources.Load<T>(path);
        }

        /// <summary>
        /// 服务器时间(毫秒时间戳)转为本地时间
        /// </summary>
        public static DateTime GetServerTime(long time)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime;
        }

        /// <summary>
        /// 资源包里的材质需要重新指定着色器; 资源来自Resources时无需替换
        /// </summary>
        public static void ReplaceShaderForAssetBundles(GameObject gameObject)
        {
        }

        /// <summary>
        /// 检查客户端加载的物体, 缺失时记录错误
        /// </summary>
        public static void ClientGameObjectCheck(GameObject gameObject)
        {
            if (gameObject == null)
                Debug.LogError("ClientGameObjectCheck: missing game object");
        }
    }
}
