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
            for (int i = 0, count = transform.childCount; i < count; ++i)
            {
                GameObject found = FindGameObjectByName(transform.GetChild(i).gameObject, name);
                if (found != null)
                    return found;
            }
            return null;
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
            child.localEulerAngles = Vector3.zero;
        }
    }
}
