/*
 * Gives a curse bomb trap effect whose per-target damage grows with the number of targets it
 * catches in one trigger.
 */
using UnityEngine;

namespace War.AttackorScript.TrapEffect
{
    public class CurseBombAttackor : EffectAttackor
    {
        public const int BASE_DAMAGE_INDEX = 0;
        public const int DAMAGE_MULTI_INDEX = 1;

        public CurseBombAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }
        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                var targetCount = __attackorTargets.Count;
                // The damage is the base value times the target count times the multiplier,
                // rounded once. For example, base 100, 3 targets and multiplier 0.5 give 150 HP to
                // each target.
                var damage = Mathf.RoundToInt(__scriptValues[BASE_DAMAGE_INDEX].nValue * targetCount* __scriptValues[DAMAGE_MULTI_INDEX].fValue.toRoundFloat());
                for (var i = 0; i < targetCount; i++)
                {
                    __warLogic.logicActionManager.OnSubHP(__attackorTargets[i].index, sourceRoleIndex, damage);
                }
            }
        }
    }
}
