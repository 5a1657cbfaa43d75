/*
 * Holds the player's heroes by hero id and looks up hero and skin configs; each table's indexMap
 * turns an id into a position in its configs list.
 */
using System.Collections.Generic;
using Table;

namespace Logic
{
    /// <summary>
    /// 玩家的英雄(按英雄id)与英雄表、皮肤表的查询
    /// </summary>
    public class HeroManager
    {
        public Dictionary<string, HeroInfo> HeroMap = new Dictionary<string, HeroInfo>();

        public RoleTable.Config GetHeroTableData(int heroId)
        {
            RoleTable table = GameTableManager.instance.GetTable<RoleTable>();
            return table.configs[table.indexMap[heroId]];
        }

        public SkinShop.Config GetHeroSkinModel(int skinId)
        {
            SkinShop table = GameTableManager.instance.GetTable<SkinShop>();
            return table.configs[table.indexMap[skinId]];
        }
    }
}
