using System.Collections.Generic;

namespace War
{
    /// <summary>
    /// 玩家操控的角色
    /// </summary>
    public class WarPlayer : WarRole
    {
        /// <summary>
        /// 玩家下标（对应 ModeData.totalUserInfo）
        /// </summary>
        public int playerIndex;

        /// <summary>
        /// 本局造成的有效伤害
        /// </summary>
        public int currentUsefulDamage;

        /// <summary>
        /// 本局承受的伤害
        /// </summary>
        public int currentBearDamage;

        /// <summary>
        /// 道具技能类型
        /// </summary>
        public enum SkillItemType
        {
            COMMON_SKILL = 0
        }

        /// <summary>
        /// 拾取的道具技能
        /// </summary>
        public class SkillItemNode
        {
            public int type;
            public int skillConfigIndex;
        }

        /// <summary>
        /// 当前持有的道具技能（先拾取先使用）
        /// </summary>
        public Queue<SkillItemNode> currentSkillItems = new Queue<SkillItemNode>();

        /// <summary>
        /// 拾取一个道具技能
        /// </summary>
        public void PushSkillItemNode(int type, int skillConfigIndex)
        {
            SkillItemNode node = new SkillItemNode();
            node.type = type;
            node.skillConfigIndex = skillConfigIndex;
            currentSkillItems.Enqueue(node);
        }
    }
}
