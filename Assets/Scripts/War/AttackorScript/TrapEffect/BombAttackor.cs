/*
 * Gives a bomb trap effect that deals a flat damage amount to every found target and may also add
 * a buff. The buff id is looked up on every trigger. When the id is missing from the buff table,
 * only the damage is applied.
 */
using UnityEngine;
using Table;

namespace War.AttackorScript.TrapEffect
{
    public class BombAttackor : EffectAttackor
    {
        public const int DAMAGE_INDEX = 0;
        public const int BUFF_CONFIG_ID_INDEX = 1;

        public BombAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                // -1 stands for "no buff". It stays -1 when script value 1 has no entry in the
                // buff index map, so a bad or empty buff id is skipped rather than thrown.
                var buffConfigIndex = -1;
                var table = GameTableManager.instance.GetTable<Table.BuffTable>();
                if (table.indexMap.ContainsKey(__scriptValues[BUFF_CONFIG_ID_INDEX].nValue))
                    buffConfigIndex = table.indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue];
                
                var targetCount = __attackorTargets.Count;
                for (var i = 0; i < targetCount; i++)
                {
                    // Each target loses exactly script value 0 in HP, whatever the number of
                    // targets.
                    __warLogic.logicActionManager.OnSubHP(__attackorTargets[i].index, sourceRoleIndex, __scriptValues[DAMAGE_INDEX].nValue);

                    if (buffConfigIndex != -1)
                        __warLogic.bufferManager.AddBuffer(buffConfigIndex, sourceRoleIndex, __attackorTargets[i].index, true);
                }
            }
        }
    }
}
