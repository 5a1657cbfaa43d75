/*
 * Watches the common attack node and, on the run where it enters CD, subtracts [0] seconds from
 * its time, e.g. 3 − 0.5 = 2.5.
 */
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 飞镖cd减少：普攻每次进入冷却时减少 [0] 秒
    /// </summary>
    public class SubDartCDScript : BuffScriptLogic
    {
        public const int SUB_CD_TIME_INDEX = 0;

        bool __isCD;

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            SkillBag.SkillNode node = __bindRole.skillBag.GetCommonAttackNode();
            bool isCD = node != null && node.state == SkillBag.SkillNode.State.CD;
            if (isCD && !__isCD) node.time -= __currentScriptValues[SUB_CD_TIME_INDEX].fValue;
            // Remembered so the cut happens once per cooldown.
            __isCD = isCD;
        }
    }
}
