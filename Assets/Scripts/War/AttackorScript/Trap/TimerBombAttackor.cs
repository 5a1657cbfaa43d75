/*
 * A trap that arms on contact and explodes later. Triggering buffs the roles in range and plays
 * the trap effect without removing the trap. Each later tick then counts down the timer from
 * script value 0. At zero, it removes the trap and places the terrain item from script value 1 at
 * its position.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Trap
{
    public class TimerBombAttackor : TrapAttackor
    {
        //0 - keepTime
        public const int TIMER_TIME_INDEX = 0;
        public const int ADD_EFFECT_INDEX = 1;
        public const int ADD_BUFF_CONFIG_INDEX = 2;
        Utils.FFloat __lastTime;

        public TimerBombAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {

        }

        public override void OnStart()
        {
            base.OnStart();
            __lastTime = __scriptValues[TIMER_TIME_INDEX].fValue;
        }

        /// <summary>
        /// elapse here is the fixed tickElapse passed by SkillTerrainItemAttackor.Run. For example,
        /// a timer of 1.5 with tickElapse 0.5 explodes on the third tick after the trigger tick.
        /// </summary>
        protected override void __OnRunLogic(Utils.FFloat elapse)
        {
            if (state == State.TRIGGERRED)
            {
                __lastTime -= elapse;
                if (__lastTime <= 0)
                {
                    __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
                    int itemConfigIndex = GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__scriptValues[ADD_EFFECT_INDEX].nValue];
                    SkillTerrainItemAttackor addAttackor = __warLogic.skillManager.CreateSkillTerrainAttackor(itemConfigIndex, sourceCamp, sourceRoleIndex);
                    if (addAttackor != null)
                    {
                        addAttackor.position = position;
                        __warLogic.skillManager.AddSkillNode(addAttackor);
                    }
                }
            }
            else base.__OnRunLogic(elapse);
        }

        protected override void __OnTriggerred()
        {
            state = State.TRIGGERRED;
            int buffConfigId = __scriptValues[ADD_BUFF_CONFIG_INDEX].nValue;
            // A buff id of -1 in script value 2 means no buff.
            if (buffConfigId != -1)
            {
                buffConfigId = GameTableManager.instance.GetTable<BuffTable>().indexMap[buffConfigId];
                int i = 0, count = __attackorTargets.Count;
                for (; i < count; i++) __warLogic.bufferManager.AddBuffer(buffConfigId, sourceRoleIndex, __attackorTargets[i].index);
            }
            // base.__OnTriggerred is not called, so the trap stays in the skill manager until the
            // timer runs out.
            if (__trapActor != null) __trapActor.OnTriggerred();
        }
    }
}
