/*
 * Charges the role forward over the buff's duration and hits each role it meets along the way
 * once. OnStart builds a TimeLineAction from the current position to a point [4] units ahead along
 * the role's facing. Each frame moves the role first and then runs the base radius check.
 * OnTargetHit skill-attacks any newly found role and adds buff [5] to it. If that buff is a repel,
 * its direction is set to the charge direction.
 */
using System.Collections.Generic;
using Table;
using Utils;
using War.RoleAction;

namespace War.BuffScript
{
    /// <summary>
    /// 战争机器冲撞：持续时间内向前冲出一段距离，撞到的目标受到技能攻击并加上buff（每个目标一次）
    /// </summary>
    public class ChargeScript : RadiusCheckScript
    {
        public const int DISTANCE_INDEX = 4;
        public const int ADD_BUFF_ID_INDEX = 5;

        private TimeLineAction __moveAction;
        /// <summary>
        /// Indices of roles already hit during this buff. A role that stays inside the radius is
        /// hit only on the first frame it is found.
        /// </summary>
        private List<int> __hitRoles = new List<int>();
        private int __buffConfigIndex;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __buffConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[ADD_BUFF_ID_INDEX].nValue];
            __moveAction = new TimeLineAction(__bindRole.index);
            // The end point is fixed when the buff starts. For example, starting at (0,0,0) facing
            // +z with distance 6, the role moves to (0,0,6) over keepTime.
            __moveAction.SetAttribute(__bindLogic.config.keepTime, __bindRole.GetPosition(),
                __bindRole.GetPosition() + __bindRole.GetForward() * __currentScriptValues[DISTANCE_INDEX].fValue.toRoundFloat());
        }

        protected override void OnRun(FFloat elapse)
        {
            // Moving before the base check means targets are searched around the new position.
            __moveAction.Run(elapse);
            base.OnRun(elapse);
        }

        protected override void OnTargetHit()
        {
            base.OnTargetHit();
            for (int i = 0; i < __targetNodes.Count; i++)
            {
                int roleIndex = __targetNodes[i].index;
                if (__hitRoles.Contains(roleIndex)) continue;
                __hitRoles.Add(roleIndex);
                __mainLogic.logicActionManager.OnSkillAttack(__bindRole.index, roleIndex);
                int buffIndex = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, roleIndex);
                // AddBuffer returns -1 when no buff was added. The cast gives null when the added
                // buff's script is not a repel, and the direction is then left alone.
                RepelStateScript repelScript = buffIndex == -1 ? null : __mainLogic.bufferManager.bufferPool[buffIndex].scriptLogic as RepelStateScript;
                if (repelScript != null) repelScript.forward = __bindRole.GetForward();
            }
        }
    }
}
