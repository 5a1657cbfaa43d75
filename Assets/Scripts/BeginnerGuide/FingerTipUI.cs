/*
 * Shows a hand marker over a named node inside a UI root, on the top UI layer. In masking mode
 * ShowTip saves the raycastTarget flag of every Graphic under the root, leaves only the named node
 * clickable, and lets Update follow that node. Hiding restores the saved flags. Without masking,
 * the marker is placed once at the node's position and does not follow it.
 */
using UnityEngine;
using PFUI;
using UnityEngine.UI;

namespace BeginnerGuide
{
    public class FingerTipUI : TUINode<FingerTipUI>
    {
        public const string RES_NAME = "UI/Teaching/Hand";
        /// <summary>
        /// Counts Update calls while following the node and becomes -1 when following stops;
        /// ShowUI(true) resets it to 0.
        /// </summary>
        private int __currentFrame = 0;
        /// <summary>
        /// Set only in masking mode. A destroyed node tests false, so Update stops following it.
        /// </summary>
        private Transform __nodeTransform = null;
        /// <summary>
        /// Cleared after the flags are restored, so a second hide does not restore them again.
        /// </summary>
        private Transform __attachRootUI = null;
        private bool __isMaskOtherUI = false;
        /// <summary>
        /// 遮挡前各图形是否接收射线(隐藏时还原)
        /// </summary>
        private System.Collections.Generic.Dictionary<Graphic, bool> __raycastTargets = new System.Collections.Generic.Dictionary<Graphic, bool>();
        public static FingerTipUI ShowTip(Transform attachRootUI, string attachNodeName,bool isMaskOtherUI)
        {
            FingerTipUI ret= UINodeSystem.instance.CreateUINode<FingerTipUI>(FingerTipUI.RES_NAME);
            ret.__isMaskOtherUI = isMaskOtherUI;
            ret.__attachRootUI = attachRootUI;
            ret.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Top_Hierarchy), false);
            if (isMaskOtherUI)
            {
                Graphic temp;
                // Passing true includes inactive children, so their flags are saved and restored
                // too.
                Graphic[] graphics = attachRootUI.GetComponentsInChildren<Graphic>(true);
                for(int i = 0,count= graphics.Length; i < count; ++i)
                {
                    temp = graphics[i];
                    // Saved before the flag is changed, so hiding can put back the original value.
                    ret.__raycastTargets[temp] = temp.raycastTarget;
                    if (temp.name == attachNodeName)
                    {
                        temp.raycastTarget = true;
                        ret.__nodeTransform = temp.transform;
                    }
                    else
                        temp.raycastTarget = false;
                }
            }
            else
                ret.transform.position= Utils.EngineTools.FindGameObjectByName(attachRootUI.gameObject, attachNodeName).transform.position;
            ret.ShowUI(true);
            return ret;
        }

        public override void ShowUI(bool isShow)
        {
            base.ShowUI(isShow);
            if (__isMaskOtherUI)
            {
                if (!isShow)
                {
                    if (__attachRootUI != null)
                    {
                        Graphic temp;
                        Graphic[] graphics = __attachRootUI.GetComponentsInChildren<Graphic>(true);
                        for (int i = 0, count = graphics.Length; i < count; ++i)
                        {
                            temp = graphics[i];
                            bool raycastTarget;
                            // A Graphic missing from the saved map, such as one added after
                            // ShowTip, is made clickable because a failed TryGetValue yields true.
                            // A saved Graphic gets its old value back.
                            temp.raycastTarget = !__raycastTargets.TryGetValue(temp, out raycastTarget) || raycastTarget;
                        }
                        __attachRootUI = null;
                    }
                }
                else
                    __currentFrame = 0;
            }
        }
        private void Update()
        {
            if(__currentFrame>=0&& __nodeTransform)
            {
                ++__currentFrame;
                transform.position = __nodeTransform.position;
                // Follows the node for 50 Update calls after showing: the counter reaches 50 on
                // the 50th frame and becomes -1, and the marker then stays where it is.
                if (__currentFrame >= 50)
                    __currentFrame = -1;
            }
        }
    }
}
