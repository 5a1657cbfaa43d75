/*
 * Runs a multi-screen guide as a small state machine over __innerStep. Even values wait for button
 * index/2 to be active, then point the finger at it and start the talk line. Odd values wait for
 * the matching screen to become active. PostComplete is reported when the last screen opens, and
 * the guide moves on once that screen is gone or inactive. The three arrays are indexed together,
 * so the screen and talk arrays must be at least as long as the button array.
 */
using UnityEngine;

namespace BeginnerGuide
{
    /// <summary>
    /// 引导打开界面: 手指依次指向各按钮(在uiRoot下按名字查找)并由NPC讲解, 按钮打开的界面出现后指向下一个按钮;
    /// 最后的界面出现后上报进度, 界面关闭后进入下一步
    /// </summary>
    public class ScreenGuideStep : HomeGuideStep
    {
        private string[] __buttonNames;
        private string[] __screenNames;
        private int[] __languageIds;
        /// <summary>
        /// Holds -1 before EnterStep and after finishing, so Run does nothing in those states.
        /// </summary>
        private int __innerStep = -1;
        private GameObject __screen = null;

        public ScreenGuideStep(IGuideSystem owner, GuideSystem.Step step, string[] buttonNames, string[] screenNames, int[] languageIds) : base(owner, step)
        {
            __buttonNames = buttonNames;
            __screenNames = screenNames;
            __languageIds = languageIds;
        }

        protected override void EnterStep()
        {
            base.EnterStep();
            __innerStep = 0;
        }

        public override void Run(float elapse)
        {
            base.Run(elapse);
            if (__innerStep < 0)
                return;
            // Each button uses two inner steps. With two buttons, 0 and 1 belong to button 0 and 2
            // and 3 to button 1, while 4 gives index 2, the finished state.
            int index = __innerStep / 2;
            GameObject uiRoot = GameRoot.instance.uiRoot.gameObject;
            if (index == __buttonNames.Length)
            {
                // __screen is the last screen found in an odd step, so this waits for that final
                // screen to close or be destroyed.
                if (__screen == null || !__screen.activeInHierarchy)
                {
                    __innerStep = -1;
                    GuideSystem.instance.NextStep();
                }
            }
            else if (__innerStep % 2 == 0)
            {
                GameObject button = Utils.EngineTools.FindGameObjectByName(uiRoot, __buttonNames[index]);
                if (button != null && button.activeInHierarchy)
                {
                    FillAttachNode(button.transform, __buttonNames[index]);
                    NPCTalkUI.ShowTalkUI(__languageIds[index], OnShowFinger);
                    ++__innerStep;
                }
            }
            else
            {
                __screen = Utils.EngineTools.FindGameObjectByName(uiRoot, __screenNames[index]);
                if (__screen != null && __screen.activeInHierarchy)
                {
                    __fingerUI.ShowUI(false);
                    // Pre-increment: with one button, __innerStep goes from 1 to 2, and 2/2 equals
                    // the length of 1, so completion is reported once, on the frame the last
                    // screen appears.
                    if (++__innerStep / 2 == __buttonNames.Length)
                        PostComplete();
                }
            }
        }
    }
}
