/*
 * Leads the player through opening a reward by polling the UI each frame according to __innerStep.
 * Step 1 waits for "Img_FruitRight" on the main layer, attaches to it, and shows talk 1100010 with
 * the finger after it. Step 2 waits for a reward panel on the top layer and posts completion. Step
 * 3 waits for that panel to close, hides the finger and asks GuideSystem for the next step.
 * Exceptions are logged and move the step forward instead of retrying.
 */
using UnityEngine;

namespace BeginnerGuide
{
    public class RareKeyGuideStep : HomeGuideStep
    {
        /// <summary>
        /// Stays 0 until EnterStep sets it to 1, so Run does nothing before the home state is
        /// reached.
        /// </summary>
        private int __innerStep = 0;
        private GameObject __popupNode = null;
        private GameObject __tempObj = null;
        public RareKeyGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.RARE_KEY)
        {
        }

        protected override void EnterStep()
        {
            base.EnterStep();
            TalkingDataGA.OnEvent("教学开宝箱开始", null);
            __innerStep = 1;
        }

        public override void Run(float elapse)
        {
            base.Run(elapse);
            switch (__innerStep)
            {
            case 1:
                {
                    try
                    {
                        __popupNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy).gameObject, "Img_FruitRight");
                        if (__popupNode != null)
                        {
                            FillAttachNode(__popupNode.transform, "Img_FruitRight");
                            TalkingDataGA.OnEvent("教学开宝箱按钮", null);
                            // OnShowFinger is the talk's end handler, so the finger appears once
                            // the dialogue has been clicked through.
                            NPCTalkUI.ShowTalkUI(1100010, OnShowFinger);
                            ++__innerStep;
                        }
                    }
                    catch (System.Exception e)
                    {
                        UnityEngine.Debug.LogError(e);
                        // A failed lookup skips straight to waiting for the reward panel.
                        __innerStep = 2;
                    }
                }
                break;
                case 2:
                    {
                        __popupNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Top_Hierarchy).gameObject, "CommonRewardPanel(Clone)");
                        try
                        {
                            if (__popupNode != null)
                            {
                                TalkingDataGA.OnEvent("教学开宝箱结束", null);
                                ++__innerStep;
                                // Completion is posted as soon as the panel appears. NextStep
                                // later calls Destroy, which posts again through the base class.
                                PostComplete();
                            }
                        }
                        catch (System.Exception e)
                        {
                            UnityEngine.Debug.LogError(e);
                            ++__innerStep;
                            PostComplete();
                        }
                    }
                    break;
                case 3:
                    {
                        __popupNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Top_Hierarchy).gameObject, "CommonRewardPanel(Clone)");
                        try
                        {
                            if (__popupNode == null)
                            {
                                __fingerUI.ShowUI(false);
                                ++__innerStep;
                                // The inner step moves past 3 before NextStep, so this case cannot
                                // run twice.
                                GuideSystem.instance.NextStep();
                            }
                        }
                        catch (System.Exception e)
                        {
                            UnityEngine.Debug.LogError(e);
                            __fingerUI.ShowUI(false);
                            ++__innerStep;
                            GuideSystem.instance.NextStep();
                        }
                    }
                    break;
            }
        }
        public override void Destroy()
        {
            base.Destroy();
        }
    }
}
