/*
 * An aura buff carried on the role. OnCreateAttackor is called from outside and drops the terrain
 * item from [1] at the role's current position. The item's camp and owner come from the source
 * role, not the role carrying the buff.
 */
using Table;
using War.AttackorScript;

namespace War.BuffScript
{
    /// <summary>
    /// 蟋蟀移动光环：跟着角色的光环（范围为地形物件的半径），技能再次释放时在角色位置放下该地形物件
    /// </summary>
    public class CricketScript : BuffScriptLogic
    {
        public const int TERRAIN_ITEM_ID_INDEX = 1;

        public void OnCreateAttackor()
        {
            // Does nothing until the buff has started.
            if (!isStart) return;
            SkillTerrainItemAttackor attackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(
                GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__currentScriptValues[TERRAIN_ITEM_ID_INDEX].nValue],
                __mainLogic.GetRoleCamp(__bindLogic.sourceRoleIndex), __bindLogic.sourceRoleIndex);
            attackor.position = __bindRole.GetPosition();
            __mainLogic.skillManager.AddSkillNode(attackor);
        }
    }
}
