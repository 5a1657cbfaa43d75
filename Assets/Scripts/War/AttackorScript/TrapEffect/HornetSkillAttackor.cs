/*
 * Gives a hornet trap effect that plays the base effect and then gives every target a skill attack
 * and a buff. It reports the hit count to the source role. The buff index is resolved once, in the
 * constructor, from script value 0.
 */
using UnityEngine;
using Table;

namespace War.AttackorScript.TrapEffect
{
    public class HornetSkillAttackor : EffectAttackor
    {
        public const int BUFF_CONFIG_ID_INDEX = 0;

        private int __buffConfigIndex;

        public HornetSkillAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            var configId = __scriptValues[BUFF_CONFIG_ID_INDEX].nValue;
            var table = GameTableManager.instance.GetTable<BuffTable>();
            // The id must be present in the buff index map, because no fallback is taken.
            __buffConfigIndex = table.indexMap[configId];
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            var count = __attackorTargets.Count;
            for (int i = 0; i < count; i++)
            {
                // OnSkillAttack is used here, not the plain OnAttack of the beetle effect. It runs
                // before the buff is added.
                __warLogic.logicActionManager.OnSkillAttack(sourceRoleIndex, __attackorTargets[i].index);
                __warLogic.bufferManager.AddBuffer(__buffConfigIndex, sourceRoleIndex, __attackorTargets[i].index, true);
            }

            var warRole = __warLogic.warRoles[sourceRoleIndex];
            warRole.OnSkillHitTargetRoleCount(count);
        }
    }
}
