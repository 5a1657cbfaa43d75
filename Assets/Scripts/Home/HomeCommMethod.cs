/*
 * Holds shared helpers for the home screens: clearing a UI parent, writing durations as their two
 * largest units, and loading currency and quality sprites from fixed Resources folders.
 */
using UnityEngine;
using Logic;

namespace Home
{
    /// <summary>
    /// 主城公共方法
    /// </summary>
    public static class HomeCommMethod
    {
        /// <summary>
        /// 销毁parent下的所有子节点; isDetach为true时立即移出parent(Destroy在帧末才生效)
        /// </summary>
        public static void DestroyInObj(GameObject parent, bool isDetach = true)
        {
            Transform transform = parent.transform;
            // The loop runs backwards because detaching a child shifts the indices of the children
            // after it; with a forward loop, children would be skipped.
            for (int i = transform.childCount - 1; i >= 0; --i)
            {
                Transform child = transform.GetChild(i);
                // Detaching matters when the caller rebuilds the children in the same frame and
                // then searches or counts them, because the destroyed ones would still be there
                // until the frame ends.
                if (isDetach)
                    child.SetParent(null, false);
                Object.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// 时长(秒)转为文字: 天/小时/分钟/秒中最大的两级
        /// </summary>
        public static string TimeChangeFront(int seconds)
        {
            // Examples: 90061 gives "1d1h", 3725 gives "1h2m", 125 gives "2m5s", and -5 gives
            // "0s". The lower unit is truncated, not rounded.
            if (seconds >= 86400)
                return string.Format("{0}d{1}h", seconds / 86400, seconds % 86400 / 3600);
            if (seconds >= 3600)
                return string.Format("{0}h{1}m", seconds / 3600, seconds % 3600 / 60);
            if (seconds >= 60)
                return string.Format("{0}m{1}s", seconds / 60, seconds % 60);
            return string.Format("{0}s", seconds < 0 ? 0 : seconds);
        }

        /// <summary>
        /// 货币等图标
        /// </summary>
        public static Sprite GetCurrencyIconSprite(string iconName)
        {
            return Resources.Load<Sprite>(CommStaticVariable.UI_CurrencyIcon + iconName);
        }

        /// <summary>
        /// 技能品质底图(品质从1开始)
        /// </summary>
        public static Sprite GetSkillRaitySprite(int raity)
        {
            // Builds a path such as the currency folder plus "Raity_2" for quality 2.
            return Resources.Load<Sprite>(CommStaticVariable.UI_CurrencyIcon + "Raity_" + raity);
        }
    }
}
