/*
 * Unity helpers. Two of them walk a GameObject's hierarchy depth-first through Transform children;
 * one reparents a transform with an optional local reset; one maps a world point into the space of
 * a UI camera.
 */
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// 引擎相关工具方法
    /// </summary>
    public static class EngineTools
    {
        /// <summary>
        /// 在root(含自身)及其所有子孙节点(含未激活的)中按名字查找, 没有则返回null
        /// </summary>
        public static GameObject FindGameObjectByName(GameObject root, string name)
        {
            if (root.name == name)
                return root;
            Transform transform = root.transform;
            // Transform children include inactive objects, so inactive branches are searched too.
            for (int i = 0, count = transform.childCount; i < count; ++i)
            {
                // The root is checked before its children, and the search is depth-first. So a
                // match deep inside an earlier child wins over a shallower match in a later child.
                GameObject found = FindGameObjectByName(transform.GetChild(i).gameObject, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// 设置物体及其所有子孙节点的图层
        /// </summary>
        public static void SetGameObjectLayer(GameObject root, int layer)
        {
            root.layer = layer;
            Transform transform = root.transform;
            for (int i = 0, count = transform.childCount; i < count; ++i)
                SetGameObjectLayer(transform.GetChild(i).gameObject, layer);
        }

        /// <summary>
        /// 设置父节点; isResetLocal: 放到父节点原点, 不旋转(保留缩放)
        /// </summary>
        public static void SetParent(Transform child, Transform parent, bool worldPositionStays, bool isResetLocal)
        {
            child.SetParent(parent, worldPositionStays);
            if (!isResetLocal)
                return;
            child.localPosition = Vector3.zero;
            // Only position and rotation are reset; localScale keeps whatever SetParent left.
            child.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// 世界坐标转为UI相机下的坐标, worldCamera为null时用主相机
        /// </summary>
        public static Vector3 GetUIPositionFromWorldPosition(Vector3 worldPosition, Camera uiCamera, Camera worldCamera)
        {
            if (worldCamera == null)
                worldCamera = Camera.main;
            // With no camera at all, the world point passes through unchanged as the screen point.
            Vector3 screenPosition = worldCamera == null ? worldPosition : worldCamera.WorldToScreenPoint(worldPosition);
            // The screen point's z holds the depth from the world camera, and ScreenToWorldPoint
            // uses it as the distance from the UI camera. Without a UI camera, the screen point
            // itself is returned.
            return uiCamera == null ? screenPosition : uiCamera.ScreenToWorldPoint(screenPosition);
        }
    }
}
