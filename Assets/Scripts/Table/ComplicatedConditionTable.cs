/*
 * Task conditions counted during battle: each row names a ConditionType by its int value, a target
 * progress, a bit mask of the war modes it applies to, and script parameters such as hero ids.
 * Rows are looked up through the shared id index from ConfigTable.
 */
using Utils;

namespace Table
{
    /// <summary>
    /// 复杂条件表（战斗中统计的任务条件）
    /// </summary>
    public class ComplicatedConditionTable : ConfigTable<ComplicatedConditionTable.Config>
    {
        /// <summary>
        /// 条件类型
        /// </summary>
        public enum ConditionType
        {
            /// <summary>
            /// Numbering starts at 1 and each following member is one higher, so rows store
            /// HERO_SKILL_L_KILL as 2. Inserting a member in the middle would shift every later
            /// value away from the ints already written in the table.
            /// </summary>
            HERO_TYPE_SKILL_ACTION = 1,                 //某类英雄用某类技能击杀
            HERO_SKILL_L_KILL,                          //英雄技连续击杀
            HERO_SKILL_DOUBLE_KILL,                     //英雄技双杀
            HERO_SKILL_HIT_ENEMY,                       //英雄技一次命中多个敌人
            SUMMON_BOSS,                                //召唤Boss
            HERO_KILL_PEOPLE,                           //击杀或助攻
            GLOWWORM_BUFF_KILL_PEOPLE,                  //萤火虫满层buff击杀
            COCKROACH_SKILL_RESTORE_HP_PERCENT,         //蟑螂技能回血
            HERO_SKILL_KILL_PEOPLE,                     //英雄技击杀
            SOUL_LINK_TRANSLATE_TO_FRIEND,              //灵魂链接传给队友
            WATERMELON_L_KILL_PEOPLE,                   //西瓜buff连续击杀
            TRANSFIGURATION_RESTORE_HP_PERCENT,         //变身回血
            HERO_SKILL_TOTAL_HIT_PEOPLE,                //英雄技命中次数
            BEFORE_DOUBLE_TIME_WIN,                     //双倍积分前获胜
            OCCUPY_FLOWER,                              //占领结界
            FIRST_BLOOD,                                //第一滴血
            HERO_SKILL_L_HIT_PEOPLE,                    //一条命内英雄技命中人数
            SECONDS_AFTER_OWN_TALENT_POINTS             //开局多少秒内得到天赋点
        }

        public class Config : TableConfig
        {
            /// <summary>
            /// Holds a plain int that is compared against ConditionType values; for example, 16
            /// means FIRST_BLOOD.
            /// </summary>
            public int type;                        //ConditionType
            public int appType;                     //1 战斗中统计
            /// <summary>
            /// Following the bit rule above, a mode with type 3 is covered when bit 2 is set, so a
            /// mask of 5 (binary 101) covers mode types 1 and 3.
            /// </summary>
            public int isModeType;                  //适用玩法的位掩码（第 WarModeTable.type-1 位）
            public int value;                       //目标进度
            public ScriptValue[] scriptValues;      //英雄id（或英雄类型）等参数
        }
    }
}
