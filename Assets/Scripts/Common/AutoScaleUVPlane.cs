/*
 * Each LateUpdate puts the plane midway between two transforms, turns it toward the end point and
 * sets its local z scale to their distance. Updating pauses while either end is null or destroyed.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 连在两个节点之间的平面（蛛网），每帧拉伸到两点的距离
    /// </summary>
    public class AutoScaleUVPlane : MonoBehaviour
    {
        private Transform __start;
        private Transform __end;

        public void SetAutoAttach(Transform start, Transform end)
        {
            __start = start;
            __end = end;
            // Called at once so the plane is placed correctly in the same frame. Example: ends at
            // (0,0,0) and (0,0,6) give position (0,0,3) and z scale 6.
            LateUpdate();
        }

        private void LateUpdate()
        {
            if (__start == null || __end == null)
                return;
            Vector3 from = __start.position, to = __end.position;
            transform.position = (from + to) * 0.5f;
            transform.LookAt(to);
            Vector3 scale = transform.localScale;
            scale.z = (to - from).magnitude;
            transform.localScale = scale;
        }
    }
}
