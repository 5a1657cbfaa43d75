/*
 * Holds a role's three skill slots. Each skill is stored in the slot given by its table lType,
 * which is also the index that skill input passes to FireSkill. Adding a skill replaces that slot,
 * builds a script from the table script type and binds it to the role. Run ticks each script, and
 * firing delegates to the script, which also sets the slot state. Item skills cycle through the
 * owning player's queue of picked-up items.
 */
using System.Collections.Generic;
using Table;
using Utils;
using War.SkillScript;

namespace War
{
    /// <summary>
    /// 角色的技能包：普攻、英雄技、道具技能各占一格（格子下标 = SkillTable.Config.lType = 技能输入的下标）
    /// </summary>
    public class SkillBag
    {
        public delegate void OnSkillBagEvent();
        public delegate void OnSkillRestoreHP(int sourceHP, int currentHP);

        /// <summary>
        /// 一格技能
        /// </summary>
        public class SkillNode
        {
            public enum State
            {
                FIRE_ENABLE,        //可释放
                DELAY,              //前摇
                RUNNING,            //技能进行中
                MULTIPLY,           //可再次释放
                CD                  //冷却
            }

            public enum Type
            {
                COMMON_ATTACK,      //普攻
                HERO_SKILL,         //英雄技
                FIRESKILL           //道具技能（用一次）
            }

            public State state;
            public FFloat time;     //前摇、可再次释放或冷却的剩余时间
            public int skillConfigIndex;
            public SkillScriptLogic skillScriptLogic;
        }

        public OnSkillBagEvent soulLinkToTeamHandler;
        public OnSkillBagEvent transfigurationBuffStartHandler;
        public OnSkillBagEvent transfigurationBuffEndHandler;
        public OnSkillBagEvent watermelonKillPeopleOrAssistHandler;
        public OnSkillRestoreHP skillRestoreHPHandler;

        /// <summary>
        /// 飞镖额外冲刺距离
        /// </summary>
        public FFloat dartAdditionDistance;

        /// <summary>
        /// 飞镖额外命中半径
        /// </summary>
        public FFloat dartAdditionRange;

        /// <summary>
        /// Indexed both by SkillNode.Type and by config.lType, so lType must be 0 to 2.
        /// </summary>
        public SkillNode[] skillNodes = new SkillNode[3];

        private WarLogic __mainLogic;
        private WarRole __bindRole;

        public SkillBag(WarLogic mainLogic, WarRole bindRole)
        {
            __mainLogic = mainLogic;
            __bindRole = bindRole;
        }

        /// <summary>
        /// 普攻的格子，没有为 -1
        /// </summary>
        public int commonAttackNodeIndex
        {
            // Returns 0 when a common attack is present.
            get { return skillNodes[(int)SkillNode.Type.COMMON_ATTACK] != null ? (int)SkillNode.Type.COMMON_ATTACK : -1; }
        }

        public SkillNode GetCommonAttackNode()
        {
            return skillNodes[(int)SkillNode.Type.COMMON_ATTACK];
        }

        public SkillNode GetHeroSkillNode()
        {
            return skillNodes[(int)SkillNode.Type.HERO_SKILL];
        }

        /// <summary>
        /// 放入角色表里的普攻和英雄技
        /// </summary>
        public void AddRoleSkills()
        {
            RoleTable.Config config = GameTableManager.instance.GetTable<RoleTable>().configs[__bindRole.configIndex];
            Dictionary<int, int> indexMap = GameTableManager.instance.GetTable<SkillTable>().indexMap;
            // Skill ids missing from indexMap are skipped, leaving that slot empty.
            if (indexMap.ContainsKey(config.attackSkillId)) AddSkillNode(indexMap[config.attackSkillId]);
            if (indexMap.ContainsKey(config.heroSkillId)) AddSkillNode(indexMap[config.heroSkillId]);
        }

        /// <summary>
        /// 放入技能（替换同一格的技能），按脚本类型创建技能脚本
        /// </summary>
        public void AddSkillNode(int skillConfigIndex)
        {
            SkillTable.Config config = GameTableManager.instance.GetTable<SkillTable>().configs[skillConfigIndex];
            // The old skill's script is destroyed before the new one takes the slot. An empty slot
            // is a no-op.
            RemoveSkillNode(config.lType);
            // A new node starts at FIRE_ENABLE, the enum's default value, with a default time.
            SkillNode node = new SkillNode();
            node.skillConfigIndex = skillConfigIndex;
            node.skillScriptLogic = __CreateScript((SkillScriptType)config.scriptType);
            // The slot is filled before OnBind, so the script can find its own node during
            // binding.
            skillNodes[config.lType] = node;
            node.skillScriptLogic.OnBind(__mainLogic, __bindRole.index, config.lType);
        }

        public void RemoveSkillNode(int nodeIndex)
        {
            SkillNode node = skillNodes[nodeIndex];
            if (node == null) return;
            // The slot is cleared before Destroy, so the script's teardown sees it empty.
            skillNodes[nodeIndex] = null;
            node.skillScriptLogic.Destroy();
        }

        public void SetSkillNodeState(int nodeIndex, SkillNode.State state, FFloat time)
        {
            // There is no null check; the slot must be occupied.
            skillNodes[nodeIndex].state = state;
            skillNodes[nodeIndex].time = time;
        }

        /// <summary>
        /// 技能输入：释放第 nodeIndex 格的技能
        /// </summary>
        /// <returns>是否放出</returns>
        public bool FireSkill(int nodeIndex)
        {
            // An out-of-range index or empty slot returns false instead of throwing.
            SkillNode node = nodeIndex >= 0 && nodeIndex < skillNodes.Length ? skillNodes[nodeIndex] : null;
            return node != null && node.skillScriptLogic.Fire();
        }

        /// <summary>
        /// 道具技能用完：换上下一个拾取的道具技能
        /// </summary>
        public void OnItemSkillEnd()
        {
            // The item slot is always cleared, even when there is no queue to advance.
            RemoveSkillNode((int)SkillNode.Type.FIRESKILL);
            WarPlayer player = __bindRole as WarPlayer;
            if (player == null || player.currentSkillItems.Count == 0) return;
            // The finished item is dropped from the queue head. The new head is only peeked, so it
            // stays queued until its own end, e.g. [A,B] ends A and loads B while keeping [B].
            player.currentSkillItems.Dequeue();
            if (player.currentSkillItems.Count > 0) AddSkillNode(player.currentSkillItems.Peek().skillConfigIndex);
        }

        /// <summary>
        /// 技能给自己的角色回血，并通知 skillRestoreHPHandler（回血前、回血后的血量）
        /// </summary>
        public void RestoreHP(int hp)
        {
            // HP is read before AddHP, so the handler gets before and after values, e.g. 50 and
            // then the new hp.
            int sourceHP = __bindRole.hp;
            __mainLogic.logicActionManager.AddHP(__bindRole.index, hp);
            if (skillRestoreHPHandler != null) skillRestoreHPHandler(sourceHP, __bindRole.hp);
        }

        public void Run(FFloat elapse)
        {
            for (int i = 0; i < skillNodes.Length; ++i)
            {
                // Slots tick in order 0 to 2, and empty ones are skipped.
                if (skillNodes[i] != null) skillNodes[i].skillScriptLogic.Run(elapse);
            }
        }

        public void Destroy()
        {
            // RemoveSkillNode tolerates empty slots, so every slot can be cleared unconditionally.
            for (int i = 0; i < skillNodes.Length; ++i) RemoveSkillNode(i);
        }

        private static SkillScriptLogic __CreateScript(SkillScriptType type)
        {
            switch (type)
            {
                case SkillScriptType.SkillDart: return new DartLogic();
                case SkillScriptType.AddTerrainItem: return new AddTerrainItemLogic();
                case SkillScriptType.AddTargetRoleBullet: return new AddTargetRoleBulletLogic();
                case SkillScriptType.Spider: return new SpiderSkill();
                case SkillScriptType.Hornet: return new HornetSkillLogic();
                case SkillScriptType.AntCharge: return new AntChargeLogic();
                case SkillScriptType.Cricket: return new CricketSkillLogic();
                case SkillScriptType.Watermelon: return new WatermelonLogic();
                case SkillScriptType.Glowworm: return new GlowwormLogic();
            }
            // Unlisted script types get the base SkillScriptLogic.
            return new SkillScriptLogic();
        }
    }
}
