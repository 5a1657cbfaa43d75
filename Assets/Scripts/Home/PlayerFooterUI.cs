/*
 * Hides and shows the footer bar by turning its whole GameObject off and on.
 */
using UnityEngine;

namespace Home
{
    /// <summary>
    /// 主界面下方的按钮栏, 打开其他界面时隐藏
    /// </summary>
    public class PlayerFooterUI : MonoBehaviour
    {
        public void MoveHidden()
        {
            gameObject.SetActive(false);
        }

        public void MoveShow()
        {
            gameObject.SetActive(true);
        }
    }
}
