using UnityEngine;

namespace War.GameMode.Config
{
    /// <summary>
    /// Holds a single item position and id, not arrays like TryConfig.
    /// </summary>
    public class GuideConfig : MonoBehaviour
    {
        public Vector3[] initPositions;

        /// <summary>
        /// 添加/刷新角色道具 位置
        /// </summary>
        public Vector3 addItemPosition;

        /// <summary>
        /// 角色道具
        /// </summary>
        public int addItemId;
    }
}
