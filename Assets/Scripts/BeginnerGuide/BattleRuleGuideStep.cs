/*
 * Guide step that, on entry, shows three NPC talk lines in order and passes
 * GuideSystem.instance.NextStep as the finish callback, so the guide advances only when the talk
 * UI calls back.
 */
using System.Collections.Generic;

namespace BeginnerGuide
{
    /// <summary>
    /// 讲解对战规则: NPC依次讲完后进入下一步
    /// </summary>
    public class BattleRuleGuideStep : HomeGuideStep
    {
        public BattleRuleGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.BATTLE_RULE)
        {
        }

        protected override void EnterStep()
        {
            base.EnterStep();
            NPCTalkUI.ShowTalkUI(new List<int> { 1100013, 1100018, 1100019 }, GuideSystem.instance.NextStep);
        }
    }
}
