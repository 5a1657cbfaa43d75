/*
 * Spawns a terrain-item attackor under the bound role on every run step. The buff's first script
 * value starts as a terrain-item id, is turned into a table index at start, and is then used as
 * the attackor's config.
 */
using UnityEngine;
using Table;
using War.AttackorScript;

namespace War.BuffScript
{
    /// <summary>
    /// 释放地形物件伤害数据逻辑
    /// </summary>
    public class AddTerrainItemScript : BuffScriptLogic
    {
        public const int TERRAIN_ITEM_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            // Overwrites the stored id with its table row index, so OnRun reads an index here and
            // not an id.
            __currentScriptValues[TERRAIN_ITEM_INDEX].nValue = GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__currentScriptValues[TERRAIN_ITEM_INDEX].nValue];
        }

        protected override void OnRun(Utils.FFloat elapse)
        {
 	         base.OnRun(elapse);

             // A new attackor is created and added on each run step. It takes the source role's
             // camp and index, so the source role owns it, not the bound role.
             SkillTerrainItemAttackor skillTerrainItemAttackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(__currentScriptValues[TERRAIN_ITEM_INDEX].nValue, __mainLogic.GetRoleCamp(__bindLogic.sourceRoleIndex), __bindLogic.sourceRoleIndex);
             skillTerrainItemAttackor.position = __bindRole.GetPosition();
             __mainLogic.skillManager.AddSkillNode(skillTerrainItemAttackor);
        }
    }
}
