/*
 * Gives a trap effect that plays the base effect, then deals a skill attack scaled by skillMulti
 * to every target and reports the hit count to the source role.
 */
using UnityEngine;
using War.AttackorScript;

namespace War.AttackorScript.TrapEffect
{
    /// <summary>
    /// 击中后造成技能伤害的Attackor
    /// </summary>
    public class SkillDamageAttackor : EffectAttackor
    {
        public Utils.FFloat skillMulti;//暂时不受ScriptValues联系

        public SkillDamageAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            // The multiplier starts at 1. As a public field, callers can change it after
            // construction.
            skillMulti = new Utils.FFloat(1);
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                var targetCount = __attackorTargets.Count;

                for (var i = 0; i < targetCount; i++)
                    __warLogic.logicActionManager.OnSkillAttack(sourceRoleIndex, __attackorTargets[i].index, skillMulti);

                var warRole = __warLogic.warRoles[sourceRoleIndex];
                // The report is made only when at least one target was hit, and it passes the
                // total number of targets for this trigger.
                warRole.OnSkillHitTargetRoleCount(targetCount);
            }
        }
    }
}
