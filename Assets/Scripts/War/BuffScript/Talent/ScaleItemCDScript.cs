/*
 * On each run, compares every skill node except the common attack with its state on the previous
 * run. On the run where a node enters CD, its time is multiplied by (1 − [0]).
 */
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 成比例减CD的时间：普攻以外的技能每次进入冷却时，冷却时间减少 [0] 比例
    /// </summary>
    public class ScaleItemCDScript : BuffScriptLogic
    {
        public const int SUB_CD_PERCENT_INDEX = 0;

        bool[] __isCD;

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            SkillBag skillBag = __bindRole.skillBag;
            // Sized once, from the node count at the first run.
            if (__isCD == null) __isCD = new bool[skillBag.skillNodes.Length];
            for (int i = 0; i < __isCD.Length; i++)
            {
                SkillBag.SkillNode node = skillBag.skillNodes[i];
                bool isCD = node != null && i != skillBag.commonAttackNodeIndex && node.state == SkillBag.SkillNode.State.CD;
                // Applied only on the run it enters CD, so once per cooldown: [0] = 0.2 turns a
                // time of 10 into 8.
                if (isCD && !__isCD[i]) node.time *= 1 - __currentScriptValues[SUB_CD_PERCENT_INDEX].fValue;
                __isCD[i] = isCD;
            }
        }
    }
}
