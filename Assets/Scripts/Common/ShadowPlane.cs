/*
 * Create instantiates the prefab under a parent, keeping its local transform, and attaches the
 * follower. Each LateUpdate copies only the world position, so rotation and scale stay with the
 * parent. Until followTransform is set, the shadow does not move.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 脚下的阴影，跟随指定节点
    /// </summary>
    public class ShadowPlane : MonoBehaviour
    {
        public Transform followTransform;

        public static ShadowPlane Create(string resPath, Transform parent)
        {
            GameObject shadow = Object.Instantiate(Resources.Load<GameObject>(resPath));
            shadow.transform.SetParent(parent, false);
            return shadow.AddComponent<ShadowPlane>();
        }

        private void LateUpdate()
        {
            if (followTransform != null) transform.position = followTransform.position;
        }
    }
}
