/*
 * Base for buffs that look for roles around a point every frame. Each OnRun clears __targetNodes
 * and fills it with troop roles within __checkRadius of GetCenterPosition. Roles are matched
 * against a camp mask built from the bound role's camp and __targetFlag. OnTargetHit is called
 * only when at least one role was found. SetCheckAttribute sets the radius, flag, count and attack
 * type. Until it is called, the flag defaults to enemies and the other fields keep their defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace War.BuffScript
{
    /// <summary>
    /// 范围判定：每帧查找中心点附近的目标，找到时 OnTargetHit
    /// </summary>
    public class RadiusCheckBaseScript : BuffScriptLogic
    {
        protected FFloat __checkRadius;
        /// <summary>
        /// Defaults to enemy roles.
        /// </summary>
        protected int __targetFlag = (int)LogicActionManager.LogicCampType.ENEMY;
        protected int __targetCount;            //0 不限
        protected int __attackType;
        protected List<LogicActionManager.RoleNode> __targetNodes = new List<LogicActionManager.RoleNode>();

        /// <summary>
        /// 设置判定范围（飞镖由技能设置，在 buff 开始之前）
        /// </summary>
        public void SetCheckAttribute(FFloat radius, int targetFlag, int targetCount, int attackType)
        {
            __checkRadius = radius;
            __targetFlag = targetFlag;
            __targetCount = targetCount;
            __attackType = attackType;
        }

        /// <summary>
        /// Override this to run the check around a point other than the bound role.
        /// </summary>
        protected virtual Vector3 GetCenterPosition()
        {
            return __bindRole.GetPosition();
        }

        /// <summary>
        /// 找到了目标（__targetNodes）
        /// </summary>
        protected virtual void OnTargetHit()
        {
        }

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            // Cleared every frame, so subclasses see only the roles found this frame.
            __targetNodes.Clear();
            __mainLogic.logicActionManager.GetTargetRoles(GetCenterPosition(), __checkRadius, __targetNodes, __targetCount,
                (int)LogicActionManager.RoleNode.Type.TROOP, LogicActionManager.GetCampMask(__bindRole.camp, __targetFlag), __attackType, __bindRole.index, true);
            if (__targetNodes.Count > 0) OnTargetHit();
        }
    }
}
