/*
 * Holds static helpers: Resources loading, mapping a player to a UI slot when the two teams sit
 * side by side, converting a server millisecond timestamp to local time, and formatting a clock as
 * minutes and seconds.
 */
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
        /// 玩家在两队并列的界面格子中的位置：前一半格子为阵营0（isInvert 时为阵营1），每队按玩家顺序
        /// </summary>
        public static int GetUISlotIndexForPlayerIndex(int playerIndex, int playerCount, int slotCount, bool isInvert)
        {
            // The players are split evenly into two camps, so playerCount must be at least 2; a
            // smaller count makes campPlayerCount zero and the division throws. Example: 6 players
            // and 10 slots, index 4 gives campPlayerCount 3 and camp 1, so the result is 1*5 + 4%3
            // = 6. With isInvert the camp becomes 0 and the result is 1.
            int campPlayerCount = playerCount / 2;
            int camp = playerIndex / campPlayerCount;
            if (isInvert) camp = 1 - camp;
            return camp * (slotCount / 2) + playerIndex % campPlayerCount;
        }

        /// <summary>
        /// 客户端加载的表现物体的修正(资源包在编辑器中的着色器等); 替身引擎的资源没有要修正的
        /// </summary>
        public static void ClientGameObjectCheck(GameObject gameObject)
        {
        }

        /// <summary>
        /// 服务器时间(毫秒时间戳)转为本地时间
        /// </summary>
        public static DateTime GetServerTime(long time)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime;
        }

        /// <summary>
        /// 秒数显示为 "分:秒"（各两位，如 "04:05"）
        /// </summary>
        public static string GetTimeText(float seconds)
        {
            // The fraction is truncated and negatives clamp to 0. For example, 245.7 gives
            // "04:05". Minutes are not capped, so 6000 gives "100:00".
            int time = Mathf.Max(0, (int)seconds);
            return string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }

        /// <summary>
        /// 资源包里的材质需要重新指定着色器; 资源来自Resources时无需替换
        /// </summary>
        public static void ReplaceShaderForAssetBundles(GameObject gameObject)
        {
        }
    }
}
