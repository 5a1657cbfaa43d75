/*
 * Holds the player's skill items by item id and looks up hero-exp rows by level and skill rows by
 * group and level.
 */
using System.Collections.Generic;
using Table;

namespace Logic
{
    /// <summary>
    /// 玩家的道具: 技能道具(按道具id)与英雄经验表、技能表的查询
    /// </summary>
    public class ItemManager
    {
        public Dictionary<string, SkillItemInfo> ItemSkillMap = new Dictionary<string, SkillItemInfo>();

        /// <summary>
        /// 该等级升级所需经验
        /// </summary>
        public HeroExp.Config GetHeroExpModel(int level)
        {
            HeroExp table = GameTableManager.instance.GetTable<HeroExp>();
            return table.configs[table.indexMap[level]];
        }

        public SkillTable.Config GetSkillModel(int groupId, int level)
        {
            SkillTable table = GameTableManager.instance.GetTable<SkillTable>();
            // The skill table finds the row index from group and level together, not from a single
            // id.
            return table.configs[table.GetSkillConfigIndexByGroupIdAndLevel(groupId, level)];
        }
    }
}
