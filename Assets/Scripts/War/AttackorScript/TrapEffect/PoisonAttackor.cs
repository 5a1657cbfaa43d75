/*
 * Gives a poison fog trap effect that takes a percentage of HP from each target and may add a
 * buff. It applies both before playing the base effect. The buff index is resolved in OnStart, and
 * -1 means no buff.
 */
using UnityEngine;

namespace War.AttackorScript.TrapEffect
{
    /// <summary>
    /// 毒雾Attackor
    /// </summary>
    public class PoisonAttackor : EffectAttackor
    {
        public const int HP_SUB_PERCENT = 0;
        public const int ADD_BUFFER_CONFIG_ID_INDEX = 1;

        private int __bufferConfigIndex;
        public PoisonAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }

        public override void OnStart()
        {
            base.OnStart();

            var buffIndexMap = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap;
            if (buffIndexMap.ContainsKey(__scriptValues[ADD_BUFFER_CONFIG_ID_INDEX].nValue))
                __bufferConfigIndex = buffIndexMap[__scriptValues[ADD_BUFFER_CONFIG_ID_INDEX].nValue];
            else
                __bufferConfigIndex = -1;
        }
        protected override void __OnTriggerred()
        {
            var count = __attackorTargets.Count;
            for (var i = 0; i < count; i++)
            {
                // The percentage comes from the float field of script value 0 and goes to
                // OnSubHPPercent unchanged.
                __warLogic.logicActionManager.OnSubHPPercent(__attackorTargets[i].index, sourceRoleIndex, __scriptValues[HP_SUB_PERCENT].fValue);
                if(__bufferConfigIndex != -1)
                    __warLogic.bufferManager.AddBuffer(__bufferConfigIndex, sourceRoleIndex, __attackorTargets[i].index, true);
            }
            // The base trigger is called last here, so the effect plays after damage and buffs.
            // Most of the other effects play it first.
            base.__OnTriggerred();
        }
    }
}
