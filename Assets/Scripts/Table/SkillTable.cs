/*
 * Skill rows grouped by groupId, with one row per level. Callers find the row for a group and
 * level through a linear scan of configs. The index that comes back is a position in the list,
 * used directly as configs[i], not a row id.
 */
using Utils;

namespace Table
{
    /// <summary>
    /// 技能表（技能组的各级技能）
    /// </summary>
    public class SkillTable : ConfigTable<SkillTable.Config>
    {
        public class Config : TableConfig
        {
            public int groupId;                     //技能组
            public int level;                       //技能组等级
            public int lType;                       //技能节点类型
            public int scriptType;                  //技能脚本类型
            public ScriptValue[] scriptValues;
            public string skillEffectUrl;           //释放特效（-1 无）
            public float effectKeepTime;
            public string effectBindBone;
            public int delayComputePrevType;        //1 前摇时头顶显示技能图标和倒计时
            public int hitEffectType;               //击中特效：0 单个，1 多个（hitEffectModelRes 用|分隔）
            public string hitEffectModelRes;
            public FFloat hitEffectKeepTime;
            public string hitEffectBindBone;
            public int raity;                       //品质(从1开始)
            public string icon;
            public int levelUpExp;                  //升级所需经验(小于0为满级)
            public FFloat cdTime;                   //冷却时间
            public FFloat delayTime;                //前摇时间
            public FFloat distance;                 //选目标的距离
            public FFloat radius;                   //作用半径（飞镖的命中半径）
            public int targetFlag;                  //目标：0 自己，1 敌方，2 友方，3 全部（LogicCampType）
            public int targetCount;                 //目标个数（0 不需要目标）
            public int attackType;
            public int value0;                      //子弹或地形道具 id
        }

        /// <summary>
        /// 按技能组和等级查技能的下标，找不到返回 -1
        /// </summary>
        public int GetSkillConfigIndexByGroupIdAndLevel(int groupId, int level)
        {
            // Scans the rows in list order and returns the first match, so a duplicated group and
            // level pair resolves to the earlier row. The cost grows with the table size because
            // indexMap is keyed by id, not by group and level.
            for (int i = 0; i < configs.Count; ++i)
            {
                if (configs[i].groupId == groupId && configs[i].level == level) return i;
            }
            // -1 means no such level; for example, asking for level 4 of a group that has only
            // levels 1 to 3 gives -1. Callers must check for it before indexing configs.
            return -1;
        }
    }
}
