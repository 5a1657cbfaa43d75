/*
 * Builds and tracks the quest condition nodes for the client player in one war and reports their
 * progress to the server. Init reads the current war mode row and walks every row of the condition
 * table. It keeps rows with appType 1 whose mode mask includes this mode and whose hero check
 * passes, and creates a node for each through __Create. Each node subscribes to game events
 * itself. PostToServer sends the nonzero progress values, and Clear empties the list. Init only
 * appends, so calling it twice without Clear creates duplicate nodes.
 */
using System.Collections.Generic;

namespace Quest
{
    /// <summary>
    /// ******************约会战复杂条件统计，管理类
    /// </summary>
    public class WarQuestManager
    {
        /// <summary>
        /// Nodes created by Init; __Create can add null for a condition type without a case, and
        /// PostToServer skips null entries.
        /// </summary>
        List<WarQuestNode> __currentNodes;

        /// <summary>
        /// War logic whose kill events and game mode the nodes subscribe to; only Init sets it.
        /// </summary>
        public War.WarLogic mainLogic { get; private set; }

        /// <summary>
        /// Compared by kill-based nodes against assist index lists.
        /// </summary>
        public int clientPlayerIndex { get; private set; }

        /// <summary>
        /// Every node reads this player's events, index, camp or HP.
        /// </summary>
        public War.WarPlayer clientPlayer { get; private set; }

        public WarQuestManager()
        {
            __currentNodes = new List<WarQuestNode>();
        }

        /// <summary>
        /// Needs a war logic that already has its game mode and the player at clientPlayerIndex,
        /// because both are read here.
        /// </summary>
        public void Init(War.WarLogic fightLogic, int clientPlayerIndex)
        {
            mainLogic = fightLogic;
            this.clientPlayerIndex = clientPlayerIndex;
            clientPlayer = fightLogic.GetWarPlayerByIndex(clientPlayerIndex);

            Table.WarModeTable.Config warModeConfig = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[fightLogic.warGameMode.configIndex];
            Table.ComplicatedConditionTable table = Table.GameTableManager.instance.GetTable<Table.ComplicatedConditionTable>();
            for (int i = 0, iMax = table.configs.Count; i < iMax; ++i)
            {
                Table.ComplicatedConditionTable.Config config = table.configs[i];
                // isModeType is a bit mask with bit (type - 1) per mode type; mode type 3 tests
                // bit 2, value 4, so a mask of 5 matches types 1 and 3.
                if (config.appType == 1
                    && (config.isModeType & (1 << (warModeConfig.type - 1))) != 0)
                {
                    if (CheckCondition(config))
                    {
                        // The node identifies its config by table row index, not by row id.
                        WarQuestNode node = __Create(i);
                        __currentNodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a row's condition type to its node class and returns null for any type without a
        /// case here. Construction attaches the node's event handlers at once, so it counts events
        /// from creation onward.
        /// </summary>
        WarQuestNode __Create(int index)
        {
            WarQuestNode node = null;
            Table.ComplicatedConditionTable.Config config = Table.GameTableManager.instance.GetTable<Table.ComplicatedConditionTable>().configs[index];
            switch ((Table.ComplicatedConditionTable.ConditionType)config.type)
            {
                case Table.ComplicatedConditionTable.ConditionType.HERO_TYPE_SKILL_ACTION:
                    node = new HeroTypeSkillActionNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_L_KILL:
                    node = new HeroSkillLKillNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_DOUBLE_KILL:
                    node = new HeroSkillDoubleKillNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_HIT_ENEMY:
                    node = new HeroSkillHitEnemyNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.SUMMON_BOSS:
                    node = new SummonBossNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_KILL_PEOPLE:
                    node = new HeroKillPeopleNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.GLOWWORM_BUFF_KILL_PEOPLE:
                    node = new GlowwormBuffKillPeopleNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.COCKROACH_SKILL_RESTORE_HP_PERCENT:
                    node = new CockroachSkillRestoreHPPercentNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_KILL_PEOPLE:
                    node = new HeroSkillKillEnemyNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.SOUL_LINK_TRANSLATE_TO_FRIEND:
                    node = new SoulLinkNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.WATERMELON_L_KILL_PEOPLE:
                    node = new WatermelonBuffLKillNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.TRANSFIGURATION_RESTORE_HP_PERCENT:
                    node = new TransfigurationRestoreHPNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_TOTAL_HIT_PEOPLE:
                    node = new HeroSkillTotalHitPeopleNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.BEFORE_DOUBLE_TIME_WIN:
                    node = new IntimateFriendBDTWNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.OCCUPY_FLOWER:
                    node = new IntimateFriendOccupyFlowerNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.FIRST_BLOOD:
                    node = new FirstBloodNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_L_HIT_PEOPLE:
                    node = new HeroSkillLHitPeopleNode(this, index);
                    break;
                case Table.ComplicatedConditionTable.ConditionType.SECONDS_AFTER_OWN_TALENT_POINTS:
                    node = new SecondsOwnTalentPointsNode(this, index);
                    break;
            }
            return node;
        }

        /// <summary>
        /// 根据条件表中的英雄类型或英雄ID，和角色表中当前英雄判断是否创建该条件节点
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        bool CheckCondition(Table.ComplicatedConditionTable.Config config)
        {
            Table.RoleTable.Config roleConfig = Table.GameTableManager.instance.GetTable<Table.RoleTable>().configs[clientPlayer.configIndex];
            switch ((Table.ComplicatedConditionTable.ConditionType)config.type)
            {
                case Table.ComplicatedConditionTable.ConditionType.HERO_TYPE_SKILL_ACTION:
                    // A value of -1 in slot 0 matches every operation type; any other value must
                    // equal the role's OperationType.
                    if (config.scriptValues[0].nValue == -1 || roleConfig.OperationType == config.scriptValues[0].nValue)
                        return true;
                    return false;
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_L_KILL:
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_DOUBLE_KILL:
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_HIT_ENEMY:
                case Table.ComplicatedConditionTable.ConditionType.HERO_KILL_PEOPLE:
                case Table.ComplicatedConditionTable.ConditionType.GLOWWORM_BUFF_KILL_PEOPLE:
                case Table.ComplicatedConditionTable.ConditionType.COCKROACH_SKILL_RESTORE_HP_PERCENT:
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_KILL_PEOPLE:
                case Table.ComplicatedConditionTable.ConditionType.SOUL_LINK_TRANSLATE_TO_FRIEND:
                case Table.ComplicatedConditionTable.ConditionType.WATERMELON_L_KILL_PEOPLE:
                case Table.ComplicatedConditionTable.ConditionType.TRANSFIGURATION_RESTORE_HP_PERCENT:
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_TOTAL_HIT_PEOPLE:
                case Table.ComplicatedConditionTable.ConditionType.HERO_SKILL_L_HIT_PEOPLE:
                    // For these types slot 0 holds a role id, so the node exists only when the
                    // client player plays that role; for example, slot 0 = 1005 requires
                    // roleConfig.id 1005.
                    return config.scriptValues[0].nValue == roleConfig.id;
                default:
                    // The remaining types, such as SUMMON_BOSS, FIRST_BLOOD, OCCUPY_FLOWER,
                    // BEFORE_DOUBLE_TIME_WIN and SECONDS_AFTER_OWN_TALENT_POINTS, have no hero
                    // requirement.
                    return true;
            }
        }

        /// <summary>
        /// Builds one request holding the condition id and progress of each node with nonzero
        /// progress and sends it. The request is sent even when its list is empty.
        /// </summary>
        public void PostToServer()
        {
            com.storm.message.player.ComplicatedConditionInfoRequest request = new com.storm.message.player.ComplicatedConditionInfoRequest();
            for (int i = 0, iMax = __currentNodes.Count; i < iMax; ++i)
            {
                WarQuestNode node = __currentNodes[i];
                if (node == null || node.currentProgress == 0)
                {
                    continue;
                }
                com.storm.message.player.ConditionMsgInfo question = new com.storm.message.player.ConditionMsgInfo();
                // The server gets the row's id, not the table index the node was built from.
                question.conditionId = node.config.id;
                question.value = node.currentProgress;
                request.infos.Add(question);
            }
            GameRoot.instance.SendData((int)request.cmd, request, false);
        }

        /// <summary>
        /// Only empties the list, and the nodes' event subscriptions are not touched; a following
        /// PostToServer then sends an empty list.
        /// </summary>
        public void Clear()
        {
            __currentNodes.Clear();
        }
    }
}
