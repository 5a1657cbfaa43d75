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
    }
}
