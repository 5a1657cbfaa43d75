/*
 * A terrain effect that adds one buff to every role in range each time it triggers, after its base
 * trigger.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using TrapEffectTable = Table.SkillTerrainItemTable;

namespace War.AttackorScript.TrapEffect
{
    public class AddBuffEffectAttackor : EffectAttackor
    {
        //0 - buffConfigId
        public const int BUFF_CONFIG_ID_INDEX = 0;
        int __buffConfigIndex;
        public AddBuffEffectAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            Table.BuffTable buffTable = GameTableManager.instance.GetTable<Table.BuffTable>();
            __buffConfigIndex = -1;
            // A buff id missing from the table leaves the index at -1; triggering then adds no
            // buff instead of failing.
            if (buffTable.indexMap.ContainsKey(__scriptValues[BUFF_CONFIG_ID_INDEX].nValue)) __buffConfigIndex = buffTable.indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue];
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            if (__attackorTargets.Count > 0)
            {
                // Every target gets the same buff, with the item's source role as the buff source.
                int i = 0, count = __attackorTargets.Count;
                for (; i < count; i++)
                {
                    if (__buffConfigIndex != -1)
                        __warLogic.bufferManager.AddBuffer(__buffConfigIndex, sourceRoleIndex, __attackorTargets[i].index);
                }
            }
        }
    }
}
