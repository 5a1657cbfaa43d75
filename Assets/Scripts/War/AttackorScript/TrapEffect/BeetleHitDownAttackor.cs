/*
 * Gives a beetle trap effect that, on each trigger, plays the base effect and then runs an attack
 * plus a buff on every target it found. It reports the target count back to the source role. The
 * buff config id is turned into a table index once, in the constructor.
 */
using UnityEngine;
using War.BuffScript;

namespace War.AttackorScript.TrapEffect
{
    public class BeetleHitDownAttackor : EffectAttackor
    {
        public const int ADD_BUFF_CONFIG_ID_INDEX = 0;

        private int __buffConfigIndex;

        public BeetleHitDownAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            // The id in script value 0 must be present in the buff table's index map, because
            // there is no fallback here. Resolving it in the constructor means every trigger
            // reuses the same index.
            var configId = __scriptValues[ADD_BUFF_CONFIG_ID_INDEX].nValue;
            var table = Table.GameTableManager.instance.GetTable<Table.BuffTable>();
            __buffConfigIndex = table.indexMap[configId];
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            var count = __attackorTargets.Count;
            for (int i = 0; i < count; i++)
            {
                // OnAttack runs before AddBuffer for each target, so the buff is added after the
                // hit.
                __warLogic.logicActionManager.OnAttack(sourceRoleIndex, __attackorTargets[i].index);
                __warLogic.bufferManager.AddBuffer(__buffConfigIndex, sourceRoleIndex, __attackorTargets[i].index, true);
            }

            // The count is reported once per trigger, after every target is handled. For example,
            // three targets give OnSkillHitTargetRoleCount(3).
            var warRole = __warLogic.warRoles[sourceRoleIndex];
            warRole.OnSkillHitTargetRoleCount(count);
        }
    }
}
