/*
 * Gives a trap effect with two steps. A trigger adds a slowing buff to the targets. A separate
 * call, SetDamageAndRemove, searches for targets again, takes a fixed HP amount from them and
 * removes the skill node. The buff index is resolved in OnStart, so triggers rely on OnStart
 * having run first.
 */
using UnityEngine;
using Table;

namespace War.AttackorScript.TrapEffect
{
    /// <summary>
    /// 伤害减速Attackor
    /// </summary>
    public class DamageSubSpeedAttackor : EffectAttackor
    {
        public const int SUB_SPEED_BUFF_ID_INDEX = 0;
        public const int LOSE_HP_INDEX = 1;

        private int __buffConfigIndex;
        public DamageSubSpeedAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }

        public override void OnStart()
        {
            base.OnStart();

            var buffTable = GameTableManager.instance.GetTable<BuffTable>();
            // The buff id must exist in the index map, because there is no fallback here, unlike
            // the bomb and poison effects.
            __buffConfigIndex = buffTable.indexMap[__scriptValues[SUB_SPEED_BUFF_ID_INDEX].nValue];
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                var count = __attackorTargets.Count;
                for (int i = 0; i < count; i++)
                    __warLogic.bufferManager.AddBuffer(__buffConfigIndex, sourceRoleIndex, __attackorTargets[i].index, true);
            }
        }

        /// <summary>
        /// Damage goes only to the roles caught by this fresh target search, not to the ones that
        /// were slowed earlier. The node is then removed from the skill manager whether or not any
        /// target was hit.
        /// </summary>
        public void SetDamageAndRemove()
        {
            // The search runs again here because the target list left by the last logic tick may
            // be out of date.
            __FindTargets();

            if (__attackorTargets.Count > 0)
            {
                var count = __attackorTargets.Count;
                for (int i = 0; i < count; i++)
                    __warLogic.logicActionManager.OnSubHP(__attackorTargets[i].index, sourceRoleIndex, __scriptValues[LOSE_HP_INDEX].nValue);
            }

            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }
    }
}
