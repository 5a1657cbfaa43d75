/*
 * Leads the player through the task panel by polling the UI each frame according to __innerStep.
 * Step 1 waits for "Txt_PlayName" on the main layer and shows talk 1100008, with the finger after
 * it. Step 2 waits for an active "Obj_Unclaimed" on the first popup layer, shows talk 1100009 and
 * posts completion. Step 3 waits until "PanelBackMain" on the fourth layer and "Obj_Have" on the
 * first are both active, then points at the back button and posts again. Step 4 waits for the
 * first popup layer to empty and asks GuideSystem for the next step. Exceptions are logged and
 * move the step forward.
 */
using UnityEngine;

namespace BeginnerGuide
{
    /// <summary>
    /// 引导领取任务
    /// </summary>
    public class TaskGuideStep : HomeGuideStep
    {
        /// <summary>
        /// Stays 0 until EnterStep sets it to 1, so Run waits for the home state.
        /// </summary>
        private int __innerStep = 0;
        private GameObject __popupNode = null;
        private GameObject __tempObj = null;
        public TaskGuideStep(IGuideSystem owner) :base(owner, GuideSystem.Step.TASK)
        {
        }

        protected override void EnterStep()
        {
            base.EnterStep();
            TalkingDataGA.OnEvent("教学任务开始", null);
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
                            // Searched every frame; a null result keeps the step at 1.
                            __popupNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy).gameObject, "Txt_PlayName");
                            if (__popupNode != null)
                            {
                                FillAttachNode(__popupNode.transform, "Txt_PlayName");
                                TalkingDataGA.OnEvent("教学任务按钮", null);
                                // The finger is shown only after the talk is clicked through,
                                // because OnShowFinger is the talk's end handler.
                                NPCTalkUI.ShowTalkUI(1100008, OnShowFinger);
                                ++__innerStep;
                            }
                        }
                        catch (System.Exception e)
                        {
                            UnityEngine.Debug.LogError(e);
                            // An exception skips the first pointer and goes straight to waiting
                            // for the unclaimed node.
                            __innerStep = 2;
                        }
                    }
                    break;
                case 2:
                    {
                        try
                        {
                            __popupNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).gameObject, "Obj_Unclaimed");
                            // The node must be both found and active in the hierarchy; an inactive
                            // match keeps polling.
                            if (__popupNode != null&&__popupNode.activeInHierarchy)
                            {
                                TalkingDataGA.OnEvent("教学任务解锁按钮", null);
                                // Hides the previous finger before attaching it to the new node.
                                __fingerUI.ShowUI(false);
                                FillAttachNode(__popupNode.transform, "Obj_Unclaimed");
                                NPCTalkUI.ShowTalkUI(1100009, OnShowFinger);
                                // Posted here, again in case 3, and once more in Destroy; each
                                // post sends TASK plus one, which is 3.
                                PostComplete();
                                ++__innerStep;
                            }
                        }
                        catch(System.Exception e)
                        {
                            UnityEngine.Debug.LogError(e);
                            PostComplete();
                            ++__innerStep;
                        }
                    }
                    break;
                case 3:
                    {
                        try
                        {
                            __popupNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FourthHierarchy).gameObject, "PanelBackMain");
                            __tempObj = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).gameObject, "Obj_Have");
                            // Both nodes must be found and active in the same frame, otherwise
                            // polling continues.
                            if (__popupNode!= null && __popupNode.activeInHierarchy && __tempObj != null && __tempObj.activeInHierarchy)
                            {
                                TalkingDataGA.OnEvent("教学任务返回按钮", null);
                                __fingerUI.ShowUI(false);
                                // Passing true shows the finger at once, with no talk before it.
                                FillAttachNode(__popupNode.transform, "PanelBackMain", true);
                                PostComplete();
                                ++__innerStep;
                            }
                        }catch(System.Exception e)
                        {
                            UnityEngine.Debug.LogError(e);
                            PostComplete();
                            ++__innerStep;
                        }
                    }
                    break;
                case 4:
                    {
                        try
                        {
                            // An empty first popup layer means the task panel has closed.
                            if (GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).childCount == 0)
                            {
                                TalkingDataGA.OnEvent("教学任务结束", null);
                                __fingerUI.ShowUI(false);
                                ++__innerStep;
                                // The inner step moves to 5 before NextStep, so no case matches if
                                // Run is called again.
                                GuideSystem.instance.NextStep();
                            }
                        }
                        catch(System.Exception e)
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
