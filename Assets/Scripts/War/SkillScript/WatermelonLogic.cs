/*
 * A skill that swaps the role's common attack while a self buff lasts. OnBind records the original
 * common attack and resolves the replacement attack and the buff. OnSkillResult adds the buff,
 * hooks both of its end handlers and swaps the attack. OnBuffRemoved swaps back and finishes the
 * skill.
 */
using UnityEngine;

namespace War.SkillScript
{
	public class WatermelonLogic : SkillScriptLogic 
	{
		//0 - skillConfigId
        public const int COMMON_SKILL_ID_INDEX = 0;
        //1 - buffConfigId
        public const int BUFF_CONFIG_ID_INDEX = 1;
        private int __sourceAttackConfigIndex;
        private int __attackConfigIndex;
        private int __buffConfigIndex;
        private int __buffIndex;
        public override void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            base.OnBind(mainLogic, roleIndex, bagIndex);
            // Captured at bind time, so the restore goes back to this attack, not to whatever was
            // there at cast time.
            __sourceAttackConfigIndex = __bindRole.skillBag.GetCommonAttackNode().skillConfigIndex;
            __attackConfigIndex = Table.GameTableManager.instance.GetTable<Table.SkillTable>().indexMap[__scriptValues[COMMON_SKILL_ID_INDEX].nValue];
            __buffConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue];
        }

        protected override void OnSkillResult()
        {
            __buffIndex = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __bindRole.index);
            //没有加上buff(角色已死亡): 不换普攻, 技能直接结束
            if (__buffIndex == -1)
            {
                base.OnSkillResult();
                return;
            }
            BuffScript.BuffScriptLogic logic = __mainLogic.bufferManager.bufferPool[__buffIndex].scriptLogic;
            logic.timeBreakEndHandler += OnBuffRemoved;
            logic.timeEndHandler += OnBuffRemoved;

            // base.OnSkillResult is not called here; the skill finishes only when the buff ends or
            // breaks.
            __bindRole.skillBag.RemoveSkillNode(__bindRole.skillBag.commonAttackNodeIndex);
            __bindRole.skillBag.AddSkillNode(__attackConfigIndex);
        }

        void OnBuffRemoved()
        {
            __buffIndex = -1;
            __bindRole.skillBag.RemoveSkillNode(__bindRole.skillBag.commonAttackNodeIndex);
            __bindRole.skillBag.AddSkillNode(__sourceAttackConfigIndex);
            base.OnSkillResult();
        }
	}
}
