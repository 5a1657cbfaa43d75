/*
 * Moves the transform linearly from where it is to the latest logic position over totalTime
 * seconds. Move restarts from the current visual position, so a new target arriving mid-way
 * continues without a jump. SetPosition teleports and marks the move as finished.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 表现位置在一个逻辑帧的时间内插值到逻辑位置
    /// </summary>
    public class RoleInterpolation : MonoBehaviour
    {
        /// <summary>
        /// 插值时长（逻辑帧时长）
        /// </summary>
        public float totalTime;

        private Vector3 __startPosition;
        private Vector3 __targetPosition;
        private float __currentTime;

        /// <summary>
        /// 直接放到指定位置
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            __startPosition = __targetPosition = position;
            __currentTime = totalTime;
            transform.position = position;
        }

        /// <summary>
        /// 移动到新的逻辑位置
        /// </summary>
        public void Move(Vector3 position)
        {
            __startPosition = transform.position;
            __targetPosition = position;
            __currentTime = 0;
        }

        private void Update()
        {
            if (__currentTime >= totalTime) return;
            __currentTime += Time.deltaTime;
            // Lerp clamps t to 1, so the last frame lands exactly on target. Example: totalTime
            // 0.1 and deltaTime 0.04 give t of 0.4, 0.8, then 1.2 clamped to 1.
            transform.position = Vector3.Lerp(__startPosition, __targetPosition, totalTime > 0 ? __currentTime / totalTime : 1f);
        }
    }
}
