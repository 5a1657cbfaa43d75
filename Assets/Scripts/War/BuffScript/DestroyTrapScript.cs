/*
 * Each run step finds enemy traps within a radius of the bound role, breaks every one, and heals
 * the bound role by a set amount for each trap broken.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;
using Table;
using War.AttackorScript;
using War.AttackorScript.Trap;

namespace War.BuffScript
{
    /// <summary>
    /// 摧毁身边陷阱
    /// </summary>
    public class DestroyTrapScript : BuffScriptLogic
    {
        public const int RADIUS_INDEX = 0;
        public const int ADD_HP_VALUE = 1;

        List<LogicActionManager.RoleNode> __targetNodes;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __targetNodes = new List<LogicActionManager.RoleNode>();
        }

        protected override void OnRun(FFloat elapse)
        {
 	         base.OnRun(elapse);

            __targetNodes.Clear();
            // Fills the list with trap nodes of the enemy camp within the first script value's
            // radius; the list is cleared first so earlier steps don't carry over.
            __mainLogic.logicActionManager.GetTargetFlagRoles(__bindRole.GetPosition(), __bindRole.camp, __currentScriptValues[RADIUS_INDEX].fValue, 
                __targetNodes, (int)LogicActionManager.RoleNode.Type.TRAP, 
                (int)LogicActionManager.LogicCampType.ENEMY, 1, __bindRole.index);

            if (__targetNodes.Count > 0)
            {
                TrapAttackor trapAttackor;
                for (int i = 0, nCnt = __targetNodes.Count; i < nCnt ; i++ )
                {
                    // For trap nodes, the node index points into the skill attackor pool, not into
                    // the role list.
                    trapAttackor = __mainLogic.skillManager.skillAttackorPool[__targetNodes[i].index] as TrapAttackor;
                    trapAttackor.OnBreak();
                    // The heal is applied per trap. Example: two traps and a value of 30 restore
                    // 60 HP.
                    __bindRole.skillBag.RestoreHP(__currentScriptValues[ADD_HP_VALUE].nValue);
                }
            }
        }
    }
}
