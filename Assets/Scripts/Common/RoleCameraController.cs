/*
 * Each LateUpdate puts the camera at target + offset, raised by height, looking at the target
 * raised by the same height. A null target leaves the transform where it is.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 战斗相机：从目标上方斜后方跟随目标；目标为空时停在原地（可被拖动）
    /// </summary>
    public class RoleCameraController : MonoBehaviour
    {
        public Vector3 offset = new Vector3(0f, 12f, -8f);

        private Transform __target;
        private float __height;

        /// <summary>
        /// 跟随目标，height：看向目标的高度
        /// </summary>
        public void SetLookTarget(Transform target, float height)
        {
            __target = target;
            __height = height;
        }

        private void LateUpdate()
        {
            if (__target == null) return;
            // Example: default offset, height 1 and a target at the origin give a camera at
            // (0,13,-8) looking at (0,1,0).
            transform.position = __target.position + offset + new Vector3(0f, __height, 0f);
            transform.LookAt(__target.position + new Vector3(0f, __height, 0f));
        }
    }
}
