/*
 * Extends the skill damage effect: after the skill hits, it shortens the source role's hero skill
 * time, scaled by the number of targets hit.
 */
using UnityEngine;

namespace War.AttackorScript.TrapEffect
{
    /// <summary>
    /// 击中减少技能CD时间、附带技能伤害的Attackor
    /// </summary>
    public class SubCDAndSkillDamageAttackor : SkillDamageAttackor
    {
        public const int SUB_CD_TIME_INDEX = 0;

        public SubCDAndSkillDamageAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                var warRole = __warLogic.warRoles[sourceRoleIndex];
                var herolSkillNode = warRole.skillBag.GetHeroSkillNode();
                // The time changes only while the hero skill node exists and is in the CD state.
                // In any other state the hit gives no reduction.
                if (herolSkillNode != null && herolSkillNode.state == SkillBag.SkillNode.State.CD)
                {
                    // For example, script value 0 of 0.5 and 3 targets take 1.5 off the node's
                    // time in one trigger.
                    herolSkillNode.time -= __scriptValues[SUB_CD_TIME_INDEX].fValue * __attackorTargets.Count;
                }
            }
        }
    }
}
