/*
 * A trap that, when triggered, places a new terrain item at its own position with the same source
 * camp and role.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Trap
{
    public class AddTerrainItemAttackor : TrapAttackor
    {
        //0 - terrainItemId
        public const int TERRIAN_ITEM_ID_INDEX = 0;
        public AddTerrainItemAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();
            // Script value 0 holds the item id, which is turned into a table index each time the
            // trap fires.
            int itemIndex = GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__scriptValues[TERRIAN_ITEM_ID_INDEX].nValue];
            SkillTerrainItemAttackor attackor = __warLogic.skillManager.CreateSkillTerrainAttackor(itemIndex, sourceCamp, sourceRoleIndex);
            // A null attackor means nothing is placed.
            if (attackor != null)
            {
                attackor.position = position;
                __warLogic.skillManager.AddSkillNode(attackor);
            }
        }
    }
}
