/*
 * A two-press skill. The first resolve adds a buff to the first target and holds the skill open
 * with a stretched keep time. The second resolve, the buff ending or the buff breaking closes it.
 * __isOpen and __buffIndex carry the open buff between calls, and only the closing paths call
 * base.OnSkillResult.
 */
using UnityEngine;
using War.BuffScript;

namespace War.SkillScript
{
	public class CricketSkillLogic : SkillScriptLogic 
	{
		//0 - buffConfig
        public const int BUFF_CONFIG_ID_INDEX = 0;
        private bool __isOpen;
        private int __buffIndex;
        private int __buffConfigIndex;
        public override void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            base.OnBind(mainLogic, roleIndex, bagIndex);
            __isOpen = false;
            __buffIndex = -1;
            __buffConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue];
        }

        void OnBuffTimeEnd()
        {
            __isOpen = false;
            base.OnSkillResult();
        }

        /// <summary>
        /// A break also ends the stretched keep time, which a natural time end does not do here.
        /// </summary>
        void OnBuffBreak()
        {
            EndMultiplyKeepTime();
            OnBuffTimeEnd();
        }

        protected override void OnSkillResult()
        {
            if (__isOpen)
            {
                BuffLogic logic = __mainLogic.bufferManager.bufferPool[__buffIndex];
                CricketScript script = logic.scriptLogic as CricketScript;
                if (script != null) script.OnCreateAttackor();
                // The handlers come off before RemoveBuffer so that the removal cannot call back
                // into this skill.
                logic.scriptLogic.timeEndHandler -= OnBuffTimeEnd;
                logic.scriptLogic.timeBreakEndHandler -= OnBuffBreak;
                __mainLogic.bufferManager.RemoveBuffer(__buffIndex);
                __isOpen = false;
                EndMultiplyKeepTime();
                base.OnSkillResult();
            }
            else
            {
                __buffIndex = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __skillTargets[0].index);
                // If no buff was added, the skill neither opens nor finishes.
                if (__buffIndex == -1) return;
                BuffLogic logic = __mainLogic.bufferManager.bufferPool[__buffIndex];
                logic.scriptLogic.timeEndHandler += OnBuffTimeEnd;
                logic.scriptLogic.timeBreakEndHandler += OnBuffBreak;
                __isOpen = true;
                // The keep time is stretched by the buff's own keepTime.
                StartMultiplyKeepTime(Table.GameTableManager.instance.GetTable<Table.BuffTable>().configs[__buffConfigIndex].keepTime);
            }
        }
	}
}
