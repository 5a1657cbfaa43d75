/*
 * Lazily created singleton that keeps at most one live node per UI node type. CreateUINode returns
 * the existing node, or instantiates the Resources prefab and registers its component; the caller
 * then sets the parent. RemoveUINode drops an entry only while it still points at that node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PFUI
{
    /// <summary>
    /// 界面节点管理: 每种界面最多一个节点, 由Resources路径加载
    /// </summary>
    public class UINodeSystem
    {
        private static UINodeSystem sm_instance;
        private Dictionary<Type, UINode> __nodes = new Dictionary<Type, UINode>();

        public static UINodeSystem instance
        {
            get
            {
                if (sm_instance == null)
                    sm_instance = new UINodeSystem();
                return sm_instance;
            }
        }

        /// <summary>
        /// 创建界面节点(已存在则返回已有的), 父节点由调用者设置
        /// </summary>
        public T CreateUINode<T>(string resPath) where T : UINode
        {
            T node = GetUINode<T>();
            if (node != null)
                return node;
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(resPath));
            node = go.GetComponent<T>();
            if (node == null)
                node = go.AddComponent<T>();
            __nodes[typeof(T)] = node;
            return node;
        }

        /// <summary>
        /// 获取存在的界面节点, 没有则返回null
        /// </summary>
        public T GetUINode<T>() where T : UINode
        {
            UINode node;
            // Unity's overloaded null check treats a destroyed node as absent, so CreateUINode
            // makes a new one.
            if (__nodes.TryGetValue(typeof(T), out node) && node != null)
                return node as T;
            return null;
        }

        /// <summary>
        /// 节点销毁时移除
        /// </summary>
        public void RemoveUINode(UINode node)
        {
            UINode current;
            if (__nodes.TryGetValue(node.GetType(), out current) && ReferenceEquals(current, node))
                __nodes.Remove(node.GetType());
        }
    }
}
