/*
 * Runs the beginner guide as one persistent object that holds a single current GuideStep. Update
 * calls the step's Run with the frame time. A step calls NextStep when it is done, which destroys
 * it and builds the next step by enum value. Reset starts directly from a given step. When the
 * sequence ends, OnComplete clears the static instance and records an analytics event. It also
 * destroys any talk, finger-tip and guide panel nodes still present, and then destroys this
 * object.
 */
using UnityEngine;
using PFUI;

namespace BeginnerGuide
{
    public class GuideSystem : MonoBehaviour, IGuideSystem
    {
        public static GuideSystem instance;
        public enum Step
        {
            UN_ENTER = 0,
            /// <summary>
            /// Values run from UN_ENTER (0) to ITEM_LEVEL_UP (10), with STEP_COUNT at 8. NextStep
            /// stops at STEP_COUNT, so SHOP and ITEM_LEVEL_UP are reached only through Reset or by
            /// moving on from SHOP.
            /// </summary>
            START_WAR = Step.UN_ENTER + 1,//加入教学
            TASK,//任务
            RARE_KEY,//强制领取颗粒
            HERO_LEVEL_UP,//升级英雄
            TALENT,//天赋
            BATTLE_RULE,
            MATCH,//匹配
            STEP_COUNT,//结束
            SHOP,//商店
            ITEM_LEVEL_UP,//强化道具
        }

        private GuideStep __currentStep = null;

        public static GuideSystem Create()
        {
            GameObject ret = new GameObject("GuideSystem");
            // Keeps the guide alive across scene loads. Awake runs during AddComponent, so
            // instance is already set when Create returns.
            DontDestroyOnLoad(ret);
            return ret.AddComponent<GuideSystem>();
        }

        private void Awake()
        {
            __currentStep = null;
            instance = this;
        }

        public void NextStep()
        {
            if (__currentStep != null)
            {
                // Runs before the next step is built; the base Destroy posts the completion.
                __currentStep.Destroy();
                if (__currentStep.step != Step.STEP_COUNT)
                {
                    Step nextStep = __currentStep.step + 1;
                    // For example, MATCH (7) leads to STEP_COUNT, so the guide completes. SHOP (9)
                    // leads to ITEM_LEVEL_UP (10), and ITEM_LEVEL_UP leads to 11, which completes.
                    if (nextStep != Step.STEP_COUNT && nextStep <= Step.ITEM_LEVEL_UP)
                        __currentStep = __CreateGuide(nextStep);
                    else
                        OnComplete();
                }
            }
        }

        public void Reset(Step step)
        {
            // UN_ENTER and STEP_COUNT have no step class, so they leave the current step
            // unchanged.
            if (step != Step.UN_ENTER && step != Step.STEP_COUNT)
                __currentStep = __CreateGuide(step);
        }

        private void OnComplete()
        {
            instance = null;
            TalkingDataGA.OnEvent("教学结束", null);
            NPCTalkUI npcTalk = UINodeSystem.instance.GetUINode<NPCTalkUI>();
            if (npcTalk != null)
                npcTalk.Destroy();
            FingerTipUI fingerTip = UINodeSystem.instance.GetUINode<FingerTipUI>();
            if (fingerTip != null)
                fingerTip.Destroy();
            GuidePannelAnim guideAnim = UINodeSystem.instance.GetUINode<GuidePannelAnim>();
            if (guideAnim != null)
                guideAnim.Destroy();
            Destroy(gameObject);
        }

        private GuideStep __CreateGuide(Step step)
        {
            GuideStep ret = null;
            // Only UN_ENTER and STEP_COUNT lack a case, and both callers filter them out.
            switch (step)
            {
                case Step.START_WAR:
                    ret = new WarGuideStep(this);
                    break;
                case Step.TASK:
                    ret = new TaskGuideStep(this);
                    break;
                case Step.RARE_KEY:
                    ret = new RareKeyGuideStep(this);
                    break;
                case Step.HERO_LEVEL_UP:
                    ret = new HeroLevelUpGuideStep(this);
                    GameRoot.instance.gamePlayer.guideStep = 2;
                    break;
                case Step.TALENT:
                    ret = new TalentGuideStep(this);
                    break;
                case Step.BATTLE_RULE:
                    ret = new BattleRuleGuideStep(this);
                    break;
                case Step.MATCH:
                    ret = new MatchGuideStep(this);
                    break;
                case Step.SHOP:
                    ret = new ShopGuideStep(this);
                    break;
                case Step.ITEM_LEVEL_UP:
                    ret = new ItemLevelUpGuideStep(this);
                    break;
            }
            return ret;
        }

        private void Update()
        {
            if (__currentStep != null)
                __currentStep.Run(Time.deltaTime);
        }
    }
}
