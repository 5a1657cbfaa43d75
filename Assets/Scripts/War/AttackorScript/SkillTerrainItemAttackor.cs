/*
 * An area object placed in the battle that periodically looks for roles within a radius. Run
 * counts down a tick timer and calls __OnRunLogic once per tickElapse. Separately, it counts down
 * keepTime and removes its node from skillManager when that runs out. __FindTargets fills
 * __attackorTargets and raises attackTargerEventHandler, and subclasses decide what to do with the
 * targets. OnStart tells the source role about the item, and OnRemove raises removeEventHandler.
 */
using System.Collections.Generic;
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;

namespace War.AttackorScript
{
    public class SkillTerrainItemAttackor : SkillAttackor
    {
        public delegate void OnAttackTargetEvent(List<LogicActionManager.RoleNode> targetNodes);
        public delegate void OnRemoveEvent();
        public OnRemoveEvent removeEventHandler;
        public OnAttackTargetEvent attackTargerEventHandler;

        protected Utils.FFloat __currentTime;
        protected Utils.FFloat __currentTickTime;
        protected Utils.ScriptValue[] __scriptValues;
        protected SkillTerrainItemTable.Config __skillItemConfig;
        public SkillTerrainItemTable.Config skillItemConfig
        {
            get
            {
                return __skillItemConfig;
            }
        }

        /// <summary>
        /// Filled by __FindTargets and read by subclasses right after it.
        /// </summary>
        protected List<LogicActionManager.RoleNode> __attackorTargets;
        public List<LogicActionManager.RoleNode> attackorTargets
        {
            get
            {
                return __attackorTargets;
            }
        }

        public SkillTerrainItemAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
            __skillItemConfig = GameTableManager.instance.GetTable<SkillTerrainItemTable>().configs[__configIndex];
            __scriptValues = __skillItemConfig.scriptValues;
            __currentTime = __skillItemConfig.keepTime;
            __currentTickTime = __skillItemConfig.tickElapse;
            __attackorTargets = new List<LogicActionManager.RoleNode>();
        }

        protected virtual void __FindTargets()
        {
            // Camp mask: every bit is set except the source camp's, unless the camp is -1 or
            // teamDamage is on. For example, camp 1 gives 255 & ~2 = 253. Only TROOP roles are
            // searched, up to targetCount of them.
            __warLogic.logicActionManager.GetTargetRoles(position, __skillItemConfig.radius, __attackorTargets, __skillItemConfig.targetCount, (int)LogicActionManager.RoleNode.Type.TROOP, ((sourceCamp != -1 && !__skillItemConfig.teamDamage) ? (byte)((byte)255 & ~(1 << sourceCamp)) : (byte)255), skillItemConfig.attackType, -1, true);
            if (__attackorTargets.Count > 0)
            {
                if (attackTargerEventHandler != null) attackTargerEventHandler(__attackorTargets);
            }
        }

        public override void OnStart()
        {
            // Items without a source role (index -1) skip the notification.
            if (sourceRoleIndex != -1)
            {
                WarRole role = __warLogic.warRoles[sourceRoleIndex];
                if (role.skillTerrainItemAdd != null) role.skillTerrainItemAdd(skillItemConfig.id);
            }
        }

        public override void OnRemove()
        {
            if (removeEventHandler != null) removeEventHandler();
        }

        protected virtual void __OnRunLogic(Utils.FFloat elapse) { }
        public override void Run(Utils.FFloat elapse)
        {
            __currentTickTime -= elapse;
            if (__currentTickTime <= 0)
            {
                // The logic always gets the full tickElapse, not the real elapse, and the counter
                // resets to full, dropping any overshoot. With tickElapse 0.5 and elapse 0.2, the
                // counter goes 0.3, 0.1, -0.1, fires, then returns to 0.5.
                __OnRunLogic(__skillItemConfig.tickElapse);
                __currentTickTime = __skillItemConfig.tickElapse;
            }

            //时长小于0的是永久存在的
            if (__currentTime >= 0)
            {
                __currentTime -= elapse;
                if (__currentTime <= 0)
                {
                    __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
                }
            }
        }
    }
}
