/*
 * Shared helpers: language lookup by id, error display for reply states, and icon and name lookups
 * for reward strings of the form type#id#count. The table configs are found through each table's
 * id-to-index map.
 */
using GameUtils;
using Home;
using Table;
using UnityEngine;

namespace Logic
{
    /// <summary>
    /// 公共方法: 多语言文字, 奖励("类型#id#数量")的图标与名字, 界面相对位置
    /// </summary>
    public static class CommMethod
    {
        public static string GetStrLanguage(int id)
        {
            return GameRoot.instance.languageController.GetStringById(id);
        }

        /// <summary>
        /// 回复的结果是否成功; 不成功时提示其错误码的文字
        /// </summary>
        public static bool CheckState(com.storm.message.ErrorCode state)
        {
            // Only non-OK states show a message box, which uses the state's numeric value as the
            // language id.
            if (state != com.storm.message.ErrorCode.OK)
                MessageBox.Instance().ShowMsgBox(GetStrLanguage((int)state));
            return state == com.storm.message.ErrorCode.OK;
        }

        /// <summary>
        /// 奖励图标: 英雄/皮肤/技能书取其表中的图标, 货币等取"Icon_id"
        /// </summary>
        public static Sprite GetRewardSprite(string reward)
        {
            // For "hero#1001#1" the parts are ["hero","1001","1"]; in the table cases values[1]
            // must parse as an int.
            string[] values = reward.Split('#');
            switch (values[0])
            {
                case "hero":
                    return GameTools.GetResource<Sprite>(__GetConfig<RoleTable, RoleTable.Config>(values[1]).icon);
                case "skin":
                    return GameTools.GetResource<Sprite>(__GetConfig<SkinShop, SkinShop.Config>(values[1]).icon);
                case "skillItem":
                    return GameTools.GetResource<Sprite>(__GetConfig<SkillTable, SkillTable.Config>(values[1]).icon);
                default:
                    // Any other type uses its id as the currency icon name, so "x#5#100" looks up
                    // "Icon_5".
                    return HomeCommMethod.GetCurrencyIconSprite("Icon_" + values[1]);
            }
        }

        /// <summary>
        /// 奖励名字: 英雄/皮肤取其表中的名字, 其他为 "id x数量"
        /// </summary>
        public static string GetRewardName(string reward)
        {
            string[] values = reward.Split('#');
            switch (values[0])
            {
                case "hero":
                    return GetStrLanguage(__GetConfig<RoleTable, RoleTable.Config>(values[1]).nameIndex);
                case "skin":
                    return GetStrLanguage(__GetConfig<SkinShop, SkinShop.Config>(values[1]).name);
                default:
                    // Skill items also fall to this case, so "x#5#100" reads "5 x100".
                    return values[1] + " x" + values[2];
            }
        }

        /// <summary>
        /// target在relativeTo节点下的位置
        /// </summary>
        public static Vector3 GetRelativePos(GameObject target, GameObject relativeTo)
        {
            // This is a world-space difference; the rotation and scale of relativeTo are not
            // applied.
            return target.transform.position - relativeTo.transform.position;
        }

        private static C __GetConfig<T, C>(string id) where T : ConfigTable<C>, new() where C : TableConfig
        {
            T table = GameTableManager.instance.GetTable<T>();
            // indexMap turns a table id into a position in configs.
            return table.configs[table.indexMap[int.Parse(id)]];
        }
    }
}
