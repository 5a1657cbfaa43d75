/*
 * A terrain item that gives a random skill-group item to the first player in range who can take
 * it. SetGroupId stores one group id per camp. On trigger, a player gets an item if they hold
 * none, or exactly one that is not a COMMON_SKILL item. The item's level comes from the player's
 * level for their camp's group, while its group is picked at random from the player's two skill
 * groups.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using WarSkillItemTable = Table.SkillTable;
using War.GameMode;

namespace War.AttackorScript.TerrainItem
{
    public class AddRoleItemAttackor : TerrainItemAttackor
    {
        /// <summary>
        /// Indexed by camp, so only camps 0 and 1 are covered; SetGroupId must run before any
        /// trigger.
        /// </summary>
        int[] __campItemGroupId;
        public AddRoleItemAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
            __campItemGroupId = new int[2];
        }

        public void SetGroupId(int campGroupId0, int campGroupId1)
        {
            __campItemGroupId[0] = campGroupId0;
            __campItemGroupId[1] = campGroupId1;
        }

        int GetSkillGroupIdConfigIndex(WarPlayer warPlayer)
        {
            WarSkillItemTable itemTable = GameTableManager.instance.GetTable<WarSkillItemTable>();
            WarGameMode gameMode = __warLogic.warGameMode;
            // Level 1 is the default when the player has no entry for this camp's group.
            int level = 1;
            if (gameMode.modeData.totalUserInfo[warPlayer.playerIndex].skillGroupLevelMap.ContainsKey(__campItemGroupId[warPlayer.camp])) level = gameMode.modeData.totalUserInfo[warPlayer.playerIndex].skillGroupLevelMap[__campItemGroupId[warPlayer.camp]];

            int groupItemConfigIndex = itemTable.GetSkillConfigIndexByGroupIdAndLevel(__campItemGroupId[warPlayer.camp], level);
            // Only logs an error; the method goes on either way.
            if (groupItemConfigIndex < 0 || groupItemConfigIndex >= itemTable.configs.Count)
            {
                Debug.LogError(__campItemGroupId[warPlayer.camp] + " level " + level + " is error");
            }
            float rand = __warLogic.logicRandom.NextFloat(1, 100);
            int groupId = 0;
            // A draw above 50 picks skillGroup0, otherwise skillGroup1. The level found above is
            // kept.
            if (rand > 50)
            {
                groupId = gameMode.modeData.totalUserInfo[warPlayer.playerIndex].skillGroup0;
            }
            else
            {
                groupId = gameMode.modeData.totalUserInfo[warPlayer.playerIndex].skillGroup1;
            }
            return itemTable.GetSkillConfigIndexByGroupIdAndLevel(groupId, level);
        }

        protected override void __OnTriggerred()
        {
            if (__attackorTargets.Count > 0)
            {
                bool addSkillItem;
                WarPlayer player;
                WarPlayer.SkillItemNode node;
                int i = 0, count = __attackorTargets.Count;
                for (; i < count; i++)
                {
                    player = __warLogic.warRoles[__attackorTargets[i].index] as WarPlayer;
                    if (player != null)
                    {
                        addSkillItem = false;
                        if (player.currentSkillItems.Count == 0) addSkillItem = true;
                        else if (player.currentSkillItems.Count == 1)
                        {
                            node = player.currentSkillItems.Peek();
                            if (node.type != (int)WarPlayer.SkillItemType.COMMON_SKILL) addSkillItem = true;
                        }
                        // The base trigger effect plays before the push, and the loop then breaks,
                        // so one item serves at most one player.
                        if (addSkillItem)
                        {
                            base.__OnTriggerred();
                            player.PushSkillItemNode((int)WarPlayer.SkillItemType.COMMON_SKILL, GetSkillGroupIdConfigIndex(player));
                            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
                            break;
                        }
                    }
                }
            }
        }
    }
}
