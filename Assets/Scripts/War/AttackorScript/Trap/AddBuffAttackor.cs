/*
 * A trap that, once triggered, adds one buff to every role found in range, with the trap's source
 * role as the buff source.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Trap
{
    public class AddBuffAttackor : TrapAttackor
    {
        //0 - buffConfigId
        public const int ADD_BUFF_ID_INDEX = 0;

        int __bufferConfigIndex;


        public AddBuffAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            // Resolved in OnStart, not in the constructor, so the index is valid only after start.
            __bufferConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__scriptValues[ADD_BUFF_ID_INDEX].nValue];
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        protected override void __OnTriggerred()
        {
            // The base marks the trap triggered and removes its node before the buffs are added;
            // the target list is still read after that.
            base.__OnTriggerred();
            int i = 0, count = __attackorTargets.Count;
            for (; i < count; i++)
            {
                __warLogic.bufferManager.AddBuffer(__bufferConfigIndex, sourceRoleIndex, __attackorTargets[i].index);
            }
        }
    }
}
