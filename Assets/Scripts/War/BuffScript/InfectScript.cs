/*
 * Damage over time that also spreads. After each damage tick, it collects troop-type teammates of
 * the bound role within radius [2]. Any of them not already carrying this buff gets it, keeping
 * the original source role.
 */
using System.Collections.Generic;

namespace War.BuffScript
{
    /// <summary>
    /// 感染：持续伤害，每次伤害时传染给范围内还没有感染的队友
    /// </summary>
    public class InfectScript : DustDamageScript
    {
        public const int INFECT_RADIUS_INDEX = 2;

        /// <summary>
        /// Reused and cleared on every tick.
        /// </summary>
        private List<LogicActionManager.RoleNode> __targetNodes = new List<LogicActionManager.RoleNode>();

        protected override void OnTick()
        {
            base.OnTick();
            __targetNodes.Clear();
            __mainLogic.logicActionManager.GetTargetFlagRoles(__bindRole.GetPosition(), __bindRole.camp, __currentScriptValues[INFECT_RADIUS_INDEX].fValue,
                __targetNodes, (int)LogicActionManager.RoleNode.Type.TROOP, (int)LogicActionManager.LogicCampType.TEAM, 0, __bindRole.index);
            for (int i = 0; i < __targetNodes.Count; i++)
            {
                // FindBuffer returning -1 means the teammate does not carry this buff yet. Roles
                // already infected are skipped, so infections do not stack.
                if (__mainLogic.bufferManager.FindBuffer(__bindLogic.configIndex, __targetNodes[i].index) == -1)
                    __mainLogic.bufferManager.AddBuffer(__bindLogic.configIndex, __bindLogic.sourceRoleIndex, __targetNodes[i].index);
            }
        }
    }
}
