/*
 * Gives a trap effect that takes the flat HP amount in script value 0 from every target found on a
 * trigger, after the base effect has played.
 */
using UnityEngine;

namespace War.AttackorScript.TrapEffect
{
    /// <summary>
    /// 伤害Attackor
    /// </summary>
    public class DamageAttackor : EffectAttackor
    {
        public const int DAMAGE_INDEX = 0;
        public DamageAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }
        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                var count = __attackorTargets.Count;
                for (int i = 0; i < count; i++)
                    __warLogic.logicActionManager.OnSubHP(__attackorTargets[i].index, sourceRoleIndex, __scriptValues[DAMAGE_INDEX].nValue);
            }
        }
    }
}
