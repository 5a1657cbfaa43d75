using UnityEngine;

namespace War.GameMode.Config
{
    /// <summary>
    /// 花坛
    /// </summary>
    public class FlowerConfig : MonoBehaviour
    {
        /// <summary>
        /// 每朵花的初始转角.
        /// </summary>
        public float[] initRotates;

        /// <summary>
        /// 花的自转速度
        /// </summary>
        public float rotateSpeed;

        /// <summary>
        /// 花图片半径
        /// </summary>
        public float spriteRadius;
    }
}
