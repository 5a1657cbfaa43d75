/*
 * While no button is held and the game is at home, each Run searches the main UI layer for
 * Btn_Match. Once it is found, Run attaches the finger, shows a talk line and subscribes to the
 * click. The click unsubscribes, hides the finger and advances the guide. Because __button is set
 * only after a successful search, the search repeats every frame until the button exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BeginnerGuide
{
    /// <summary>
    /// 引导匹配: 手指指向主界面的匹配按钮, 点击后引导结束
    /// </summary>
    public class MatchGuideStep : HomeGuideStep
    {
        private const string BUTTON_NAME = "Btn_Match";
        private Button __button = null;

        public MatchGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.MATCH)
        {
        }

        public override void Run(float elapse)
        {
            base.Run(elapse);
            if (__button != null || GameRoot.instance.currentState != GameState.GAME_HOME)
                return;
            GameObject node = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy).gameObject, BUTTON_NAME);
            if (node != null)
            {
                FillAttachNode(node.transform, BUTTON_NAME);
                NPCTalkUI.ShowTalkUI(1100015, OnShowFinger);
                __button = node.GetComponent<Button>();
                __button.onClick.AddListener(OnMatchClick);
            }
        }

        void OnMatchClick()
        {
            // Removing the listener first keeps a second click from calling NextStep again.
            __button.onClick.RemoveListener(OnMatchClick);
            __fingerUI.ShowUI(false);
            GuideSystem.instance.NextStep();
        }
    }
}
