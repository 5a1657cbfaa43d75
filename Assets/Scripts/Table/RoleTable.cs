using System.Collections.Generic;
using Utils;

namespace Table
{
    /// <summary>
    /// 角色表（英雄、Boss）
    /// </summary>
    public class RoleTable : ConfigTable<RoleTable.Config>
    {
        /// <summary>
        /// 变身用的动作树：名字 -> 动作图层
        /// </summary>
        public Dictionary<string, RoleLayerAction[]> roleLayerActionMap = new Dictionary<string, RoleLayerAction[]>();

        public class Config : TableConfig
        {
            public int type;                        //0 为可操作的小萌物
            public int OperationType;               //操作类型
            public string icon;
            public string uiRes;
            /// <summary>
            /// Starts at 1; the UI picks quality sprites with Quality - 1.
            /// </summary>
            public int Quality;                     //品质(从1开始)
            public int nameIndex;                   //名字(语言id)
            public string warRes;                   //战斗模型
            public int hp;                          //最大血量
            public int attack;                      //攻击力
            /// <summary>
            /// Per second, so per-frame motion must scale it by the frame time.
            /// </summary>
            public FFloat speed;                    //移动速度（每秒）
            public FFloat roleRadius;               //碰撞半径
            public float roleHeight;                //角色高度
            public FFloat eyeRadius;                //视野半径
            public RoleLayerAction[] roleLayerActions;
            /// <summary>
            /// A value of 0 means no skill, so check it before looking up SkillTable.
            /// </summary>
            public int attackSkillId;               //普攻（SkillTable id，0 无）
            public int heroSkillId;                 //英雄技（SkillTable id，0 无）
        }

        /// <summary>
        /// 一个动画图层的动作
        /// </summary>
        public class RoleLayerAction
        {
            public RoleAction[] roleActions;
            public int sortIndex;
        }

        /// <summary>
        /// 一个动作（单个动画或 [正面, 背面]）
        /// </summary>
        public class RoleAction
        {
            /// <summary>
            /// One name for a single animation, or two for front and back.
            /// </summary>
            public string[] animations;
        }
    }
}
