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
    }
}
