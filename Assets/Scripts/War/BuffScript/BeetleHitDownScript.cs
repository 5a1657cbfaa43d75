/*
 * Extends the normal landing. On time-out it spawns the terrain item from [1] at the role's
 * position, in the role's camp and owned by the role, and then runs the normal landing end.
 */
using Table;
using War.AttackorScript;

namespace War.BuffScript
{
    /// <summary>
    /// 甲虫重击落地：普通落地，正常结束时在落点放下重击的地形物件
    /// </summary>
    public class BeetleHitDownScript : BeetleNormalDownScript
    {
        public const int ADD_TERRAIN_ITEM_ID_INDEX = 1;

        protected override void OnTimeEnd()
        {
            SkillTerrainItemAttackor attackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(
                GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__currentScriptValues[ADD_TERRAIN_ITEM_ID_INDEX].nValue],
                __bindRole.camp, __bindRole.index);
            attackor.position = __bindRole.GetPosition();
            __mainLogic.skillManager.AddSkillNode(attackor);
            // The terrain item is added before the base time-end logic runs.
            base.OnTimeEnd();
        }
    }
}
