namespace PFUI
{
    /// <summary>
    /// 由UINodeSystem创建与管理的界面节点, T为界面类型
    /// </summary>
    public class TUINode<T> : UINode where T : UINode
    {
        /// <summary>
        /// 界面是否显示
        /// </summary>
        public bool isShow
        {
            // activeSelf ignores parents, so true does not mean visible in the hierarchy.
            get { return gameObject.activeSelf; }
        }

        /// <summary>
        /// 显示或隐藏界面
        /// </summary>
        public virtual void ShowUI(bool isShow)
        {
            gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 销毁界面并从UINodeSystem中移除
        /// </summary>
        public void Destroy()
        {
            // The node is unregistered first; Unity defers Destroy to the end of the frame.
            UINodeSystem.instance.RemoveUINode(this);
            Destroy(gameObject);
        }
    }
}
