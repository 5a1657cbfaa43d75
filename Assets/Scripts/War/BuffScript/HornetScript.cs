/*
 * Moves the bound role to targetPosition over the buff's keepTime, in a straight line or along a
 * parabola, and can let it cross hazards on the way. When the time runs out, it drops a terrain
 * item at targetPosition for the source role. Hazard crossing is turned off on both end paths.
 */
using UnityEngine;
using Utils;

using War.RoleAction;
using Table;
using War.AttackorScript;

namespace War.BuffScript
{
    public class HornetScript : BuffScriptLogic
    {
        public const int ADD_TERRAIN_ITEM_CONFIG_INDEX = 0;
        public const int MOVE_TYPE_INDEX = 1;
        public const int ACROSS_HAZARD_ENABLE_INDEX = 2;

        /// <summary>
        /// Must be set before OnStart, because the move action reads it when it is built.
        /// </summary>
        public Vector3 targetPosition;

        private KeepTimeAction __moveAction;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            // A value of 1 turns hazard crossing on; any other value turns it off.
            __bindRole.SetAcrossHazardEnable(__currentScriptValues[ACROSS_HAZARD_ENABLE_INDEX].nValue == 1);

            // Type 0 is a straight timeline and type 1 is a parabola with a fixed constant. Any
            // other value creates no move action, so OnRun leaves the role where it is.
            if (__currentScriptValues[MOVE_TYPE_INDEX].nValue == 0)
            {
                TimeLineAction action = new TimeLineAction(__bindRole.index);
                action.SetAttribute(__bindLogic.config.keepTime, __bindRole.GetPosition(), targetPosition);
                __moveAction = action;
            }
            else if (__currentScriptValues[MOVE_TYPE_INDEX].nValue == 1)
            {
                ParabolaAction action = new ParabolaAction(__bindRole.index);
                action.SetAttribute(__bindLogic.config.keepTime, __bindRole.GetPosition(), targetPosition, new FFloat(-90.8f));
                __moveAction = action;
            }
        }

        protected override void OnTimeEnd()
        {
            base.OnTimeEnd();

            // The item is placed at targetPosition, not at the role's current spot. It takes the
            // source role's camp and index, and its config comes from the first script value's id.
            SkillTerrainItemAttackor skillTerrainItemAttackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__currentScriptValues[ADD_TERRAIN_ITEM_CONFIG_INDEX].nValue], __mainLogic.GetRoleCamp(__bindLogic.sourceRoleIndex), __bindLogic.sourceRoleIndex);
            skillTerrainItemAttackor.position = targetPosition;
            __mainLogic.skillManager.AddSkillNode(skillTerrainItemAttackor);
            __OnRemove();
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __OnRemove();
        }

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);

            if (__moveAction != null)
                __moveAction.Run(elapse);
        }

        private void __OnRemove()
        {
            __bindRole.SetAcrossHazardEnable(false);
        }
    }
}
