/*
 * Counts a timer down on each run and, when it expires, spawns a terrain-item bomb. The bomb
 * belongs to the buff's source role and that role's camp. It is placed by GetBombPosition, which
 * subclasses can override.
 */
using UnityEngine;
using Table;
using Utils;
using War.AttackorScript;

namespace War.BuffScript
{
    /// <summary>
    /// 飞行器投弹：跟着角色，每隔一段时间（开始时第一次）投下炸弹（地形物件，属于来源角色）
    /// </summary>
    public class TransmitBombScript : BuffScriptLogic
    {
        public const int BOMB_TERRAIN_ITEM_ID_INDEX = 0;
        public const int BOMB_TIME_INDEX = 1;

        private FFloat __bombTime;

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            __bombTime -= elapse;
            if (__bombTime > 0) return;
            // The interval is added, not assigned, so any overshoot carries over: an interval of 2
            // and a timer at −0.1 give 1.9. At most one bomb drops per run.
            __bombTime += __currentScriptValues[BOMB_TIME_INDEX].fValue;
            SkillTerrainItemAttackor attackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(
                GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__currentScriptValues[BOMB_TERRAIN_ITEM_ID_INDEX].nValue],
                __mainLogic.GetRoleCamp(__bindLogic.sourceRoleIndex), __bindLogic.sourceRoleIndex);
            attackor.position = GetBombPosition();
            __mainLogic.skillManager.AddSkillNode(attackor);
        }

        /// <summary>
        /// 投弹位置
        /// </summary>
        protected virtual Vector3 GetBombPosition()
        {
            return __bindRole.GetPosition();
        }
    }
}
