using UnityEngine;

namespace PFUI
{
    /// <summary>
    /// 界面节点: 一个界面预制体上的脚本基类
    /// </summary>
    public class UINode : MonoBehaviour
    {
    }
}
