/*
 * UI node with one Image whose fillAmount shows progress, from 0 to 1.
 */
using UnityEngine.UI;

namespace PFUI
{
    /// <summary>
    /// 进度条界面（如闪现读条）
    /// </summary>
    public class ProgressFiller : TUINode<ProgressFiller>
    {
        public Image uiFill;

        public void SetFillAmount(float fillAmount)
        {
            uiFill.fillAmount = fillAmount;
        }
    }
}
