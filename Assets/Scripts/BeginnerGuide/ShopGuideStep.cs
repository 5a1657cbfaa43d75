/*
 * Walks the player through buying a box in the shop. EnterStep points at the shop toggle after
 * talk 1100014. Run then polls the UI according to __innerStep, and each case waits for a UI
 * change, attaches the finger to the next control and moves on. The sequence is: the shop opens,
 * the box list fills, the first item's detail appears, the currency popup opens, the popup closes
 * and the reward panel appears, the reward panel closes, and finally the shop closes. Completion
 * is posted at the reward panel; Destroy is empty, so NextStep posts nothing more.
 */
using UnityEngine;

namespace BeginnerGuide
{
    public class ShopGuideStep : HomeGuideStep
    {
        private Transform __scrollViewTransform = null;
        private GameObject __popUpNode = null;
        private int __innerStep = 0;
            
        public ShopGuideStep(IGuideSystem owner) :base(owner, GuideSystem.Step.SHOP)
        {
        }

        protected override void EnterStep()
        {
            TalkingDataGA.OnEvent("商店教学开始", null);
            base.EnterStep();
            __innerStep = 1;
            // Searches under the first child of the main layer, so the home UI must already be
            // built there.
            FillAttachNode(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy).GetChild(0), "ToggleShoppingImage");
            NPCTalkUI.ShowTalkUI(1100014, OnShowFinger);
        }
        public override void Destroy()
        {
        }
        public override void Run(float elapse)
        {
            switch(__innerStep)
            {
                case 1:
                    {
                        // Exactly one child on the first popup layer is taken to mean the shop is
                        // open.
                        if (GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).childCount == 1)
                        {
                            TalkingDataGA.OnEvent("教学点击商城", null);
                            __fingerUI.ShowUI(false);
                            GameObject scrollViewObj = GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).GetChild(0).gameObject;
                            GameObject boxToggle = Utils.EngineTools.FindGameObjectByName(scrollViewObj, "ToggleBox");
                            FillAttachNode(boxToggle.transform as RectTransform, "Image", true);
                            // Cached so that cases 2 and 3 can read the box list without searching
                            // again.
                            __scrollViewTransform = Utils.EngineTools.FindGameObjectByName(scrollViewObj.gameObject, "scroll_BoxItem").transform;
                            ++__innerStep;
                        }
                    }
                    break;
                case 2:
                    {
                        // Two children in the box list mark the box tab as loaded; the finger then
                        // moves to the first item.
                        if(__scrollViewTransform.childCount==2)
                        {
                            TalkingDataGA.OnEvent("教学点击宝箱", null);
                            __fingerUI.ShowUI(false);
                            FillAttachNode(__scrollViewTransform.GetChild(0) as RectTransform, "Panel (1)", true);
                            ++__innerStep;
                        }
                    }
                    break;
                case 3:
                    {
                        // The first item's third child becoming active marks its detail as shown.
                        // This requires the first item to have at least three children.
                        if(__scrollViewTransform.GetChild(0).GetChild(2).gameObject.activeSelf)
                        {
                            TalkingDataGA.OnEvent("教学点击购买宝箱", null);
                            __fingerUI.ShowUI(false);
                            FillAttachNode(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).GetChild(0) as RectTransform, "ButtonBuy", true);
                            ++__innerStep;
                        }
                    }
                    break;
                case 4:
                    {
                        // Searched every frame until the currency popup exists on the fourth popup
                        // layer.
                        __popUpNode = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FourthHierarchy).gameObject, "PanelMallCurrency(Clone)");
                        if(__popUpNode!=null)
                        {
                            TalkingDataGA.OnEvent("教学点击确认购买宝箱", null);
                            __fingerUI.ShowUI(false);
                            FillAttachNode(__popUpNode.transform as RectTransform, "ButtonRightCost", true);
                            ++__innerStep;
                        }
                    }
                    break;
                case 5:
                    {
                        // A destroyed popup compares equal to null in Unity, so both destroying
                        // and deactivating count as closed.
                        if(__popUpNode==null||!__popUpNode.activeInHierarchy)
                        {
                            GameObject uiReward = Utils.EngineTools.FindGameObjectByName(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy).gameObject, "Panel_CommReceiveUI(Clone)");
                            // The isShow check hides the finger only once while this case keeps
                            // polling for the reward panel.
                            if (__fingerUI.isShow)
                                __fingerUI.ShowUI(false);
                            if (uiReward != null)
                            {
                                TalkingDataGA.OnEvent("教学宝箱奖励关闭", null);
                                FillAttachNode(uiReward.transform as RectTransform, "Btn_Close", true);
                                // The only completion post for this step, made while the finger
                                // points at the reward's close button.
                                PostComplete();
                                ++__innerStep;
                            }
                        }
                    }
                    break;
                case 6:
                    {
                        // An empty third popup layer means the reward panel has closed.
                        if(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy).childCount==0)
                        {
                            TalkingDataGA.OnEvent("教学关闭商城", null);
                            FillAttachNode(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).GetChild(0) as RectTransform, "ButtonBack", true);
                            ++__innerStep;
                        }
                    }
                    break;
                case 7:
                    {
                        if(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy).childCount==0)
                        {
                            TalkingDataGA.OnEvent("商城教学结束", null);
                            __fingerUI.ShowUI(false);
                            // __innerStep stays at 7, but NextStep makes ITEM_LEVEL_UP the current
                            // step, so this Run is not called again.
                            GuideSystem.instance.NextStep();
                        }
                    }
                    break;
            }
        }
    }
}
