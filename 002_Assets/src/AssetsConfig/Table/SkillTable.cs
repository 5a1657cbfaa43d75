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
            for (int i = 0; i < configs.Count; ++i)
            {
                if (configs[i].groupId == groupId && configs[i].level == level) return i;
            }
            return -1;
        }
    }
}
