/*
 * Adds a player's talent points and a queue of picked-up skill items to the battle role.
 * InitTalents grants one point per talent level in the mode config. Each AddTalent then spends a
 * point on the next level, adds the chosen buff and records its buffer index in level order. Skill
 * items queue first-in first-out, and a push hands an item to the skill bag only when that item
 * becomes the head of the queue.
 */
using System.Collections.Generic;

namespace War
{
    /// <summary>
    /// 玩家操控的角色
    /// </summary>
    public class WarPlayer : WarRole
    {
        public delegate void OnPlayerEvent(WarPlayer player);

        /// <summary>
        /// 得到一个天赋点
        /// </summary>
        public OnPlayerEvent playerTalentCountHandler;

        /// <summary>
        /// 设置了一个天赋
        /// </summary>
        public OnPlayerEvent playerSetTalentHandler;

        /// <summary>
        /// 已设置的天赋个数（下一个天赋的等级）
        /// </summary>
        public int currentUsedTalent;

        /// <summary>
        /// 还没有用的天赋点
        /// </summary>
        public int currentTalentCount;

        /// <summary>
        /// Filled only by AddTalent, one entry per level, so entry i belongs to talent level i.
        /// </summary>
        private List<int> __talentBuffIndices = new List<int>();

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
        /// 天赋buff（bufferPool 下标，按天赋等级）
        /// </summary>
        public List<int> GetTanlentBuffIndices()
        {
            // Returns the list itself, not a copy, so changes a caller makes show up in this
            // player's talent record.
            return __talentBuffIndices;
        }

        /// <summary>
        /// 开始比赛：每个天赋等级一个天赋点；玩家选好的天赋（UserInfo.talentList）由天赋界面经帧输入 OnAddTalent 逐级加上
        /// </summary>
        public void InitTalents()
        {
            int[][] talentLevelIndices = __mainLogic.warGameMode.modeConfig.talentLevelIndices;
            // Adds to the existing count rather than resetting it, and a null table grants
            // nothing; with three levels the count rises by three and the handler fires three
            // times.
            for (int i = 0; talentLevelIndices != null && i < talentLevelIndices.Length; ++i)
            {
                ++currentTalentCount;
                if (playerTalentCountHandler != null) playerTalentCountHandler(this);
            }
        }

        /// <summary>
        /// 用一个天赋点设置下一等级的天赋（该等级的第 index 个选项）
        /// </summary>
        public void AddTalent(int index)
        {
            int[][] talentLevelIndices = __mainLogic.warGameMode.modeConfig.talentLevelIndices;
            // Returns silently when no point is left or every level already has a talent, so extra
            // calls spend nothing.
            if (currentTalentCount <= 0 || currentUsedTalent >= talentLevelIndices.Length) return;
            int[] buffConfigIndices = talentLevelIndices[currentUsedTalent];
            // Out-of-range choices are pulled to the nearest option: with three options, 5 becomes
            // 2 and -1 becomes 0.
            index = UnityEngine.Mathf.Clamp(index, 0, buffConfigIndices.Length - 1);
            // The buff's source and target are both this role's own index.
            __talentBuffIndices.Add(__mainLogic.bufferManager.AddBuffer(buffConfigIndices[index], this.index, this.index, true));
            ++currentUsedTalent;
            --currentTalentCount;
            if (playerSetTalentHandler != null) playerSetTalentHandler(this);
        }

        /// <summary>
        /// 拾取一个道具技能（排在最前的放进技能包）
        /// </summary>
        public void PushSkillItemNode(int type, int skillConfigIndex)
        {
            SkillItemNode node = new SkillItemNode();
            node.type = type;
            node.skillConfigIndex = skillConfigIndex;
            currentSkillItems.Enqueue(node);
            // A count of one means the queue was empty before this push, so only a new head item
            // reaches the skill bag; later pickups wait behind it.
            if (currentSkillItems.Count == 1) skillBag.AddSkillNode(skillConfigIndex);
        }
    }
}
