/*
 * A terrain item that hands a fixed skill item to players in range and removes itself once any
 * player has taken it.
 */
using PBMessage;
using UnityEngine;
using Utils;
using Table;
using WarSkillItemTable = Table.SkillTable;

namespace War.AttackorScript.TerrainItem
{
    public class AddFixedPlayerItemAttackor : TerrainItemAttackor
    {
        public const int ITEM_CONFIG_ID_INDEX = 0;
        int __itemConfigIndex;
        public AddFixedPlayerItemAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            // The item id in script value 0 is turned into a table index once, at construction.
            __itemConfigIndex = GameTableManager.instance.GetTable<WarSkillItemTable>().indexMap[__scriptValues[ITEM_CONFIG_ID_INDEX].nValue];
        }

        protected override void __OnTriggerred()
        {
            WarPlayer player;
            bool find = false;
            int i = 0, count = __attackorTargets.Count;
            for (; i < count; i++)
            {
                player = __warLogic.warRoles[__attackorTargets[i].index] as WarPlayer;
                // Only players holding no skill item receive one, and every such player in range
                // gets it in the same tick.
                if (player != null && player.currentSkillItems.Count == 0)
                {
                    find = true;
                    player.PushSkillItemNode((int)WarPlayer.SkillItemType.COMMON_SKILL, __itemConfigIndex);
                }
            }
            // If nobody qualified, the item stays and tries again next tick. The base actor
            // trigger is not played here.
            if(find) __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }
    }
}
