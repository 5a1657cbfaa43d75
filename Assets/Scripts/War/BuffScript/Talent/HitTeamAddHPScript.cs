/*
 * While the bound role is in the attack state, each run step finds troops of the role's own team
 * within the current dart radius and adds the configured heal buff to each of them.
 */
using System.Collections.Generic;
using Utils;
using Table;
using War.SkillScript;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 命中团队时加血
    /// 攻击状态下，飞镖范围内的队友添加加血Buff
    /// </summary>
    public class HitTeamAddHPScript : BuffScriptLogic
    {
        public const int ADD_HP_BUFF_ID_INDEX = 0;

        int __buffConfigIndex;

        /// <summary>
        /// Reused on every run step; it is cleared before each query.
        /// </summary>
        List<LogicActionManager.RoleNode> __targetNodes;
        public override void OnStart(int index)
        {
            base.OnStart(index);
            __targetNodes = new List<LogicActionManager.RoleNode>();

            __buffConfigIndex = GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__currentScriptValues[ADD_HP_BUFF_ID_INDEX].nValue];
        }

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);

            // Nothing happens outside the ATTACK state.
            if (__bindRole.roleStateManager.HasState(ActionDisableTable.ActionType.ATTACK))
            {
                // The radius comes from the common attack's skill logic, which is cast to
                // DartLogic, so the range follows the current dart radius.
                DartLogic dartLogic = __bindRole.skillBag.GetCommonAttackNode().skillScriptLogic as DartLogic;
                __targetNodes.Clear();
                __mainLogic.logicActionManager.GetTargetFlagRoles(__bindRole.GetPosition(), __bindRole.camp, dartLogic.currentDartRdius, 
                    __targetNodes, (int)LogicActionManager.RoleNode.Type.TROOP, 
                    (int)LogicActionManager.LogicCampType.TEAM, 1, __bindRole.index);

                int cnts = __targetNodes.Count;
                for (int i = 0; i < cnts; i++)
                {
                    // The buff is added on every run step while the state lasts, so the same ally
                    // gets an AddBuffer call each step.
                    __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __targetNodes[i].index, true);
                }
            }
        }
    }
}
