/*
 * Spawns role-item pickups at configured positions. Each pickup carries a pair of skill group ids,
 * one per camp, drawn from a deck that is refilled from the mode data and reshuffled with the
 * logic random each time it runs out. The first wave fills every position after
 * addRoleItemStartRefreshTime. After that, each position respawns addRoleItemRefreshTime after its
 * own item is removed, driven by a per-slot cooldown in Run.
 */
using System;

namespace War.GameMode.Logic
{
    using UnityEngine;
    using War.AttackorScript.TerrainItem;
    using Utils;

    /// <summary>
    /// 道具刷新
    /// </summary>
    public class RoleItemRefreshLogic
    {
        /// <summary>
        /// Pair of skill group ids from the same index of camp 0's and camp 1's
        /// teamSkillGroupIdArray; instances are reused across reshuffles.
        /// </summary>
        public class SkillGroupNode
        {
            public int camp0GroupId;
            public int camp1GroupId;

            public SkillGroupNode()
            {
            }

            public void Reset()
            {
                this.camp0GroupId = -1;
                this.camp1GroupId = -1;
            }

            public void SetGroupId(int camp0GroupId, int camp1GroupId)
            {
                this.camp0GroupId = camp0GroupId;
                this.camp1GroupId = camp1GroupId;
            }
        }

        public class Node
        {
            /// <summary>
            /// -1 while an item is present or nothing is scheduled; a positive value is the time
            /// left before this slot respawns after its item was removed.
            /// </summary>
            public FFloat currentCDTime;
            private RoleItemRefreshLogic __owner;

            public Node(RoleItemRefreshLogic owner)
            {
                this.__owner = owner;
            }

            public void Create(int camp0GroupId, int camp1GroupId,
                Vector3 position)
            {
                // Builds a role item carrying both camps' group ids at the given position.
                // Clearing the cooldown marks the slot occupied until OnRemoved arms it again.
                var attackor = __owner.__ownerLogic.mainLogic.
                    skillManager.CreateSkillTerrainAttackor(__owner.__ownerLogic.AddRoleItemConfigIndex, -1, -1) as AddRoleItemAttackor;

                attackor.SetGroupId(camp0GroupId, camp1GroupId);
                attackor.itemRemoveHandler += this.OnRemoved;

                attackor.position = position;
                __owner.__ownerLogic.mainLogic.skillManager.AddSkillNode(attackor);
                currentCDTime = new FFloat(-1);
            }

            private void OnRemoved()
            {
                currentCDTime = new FFloat(__owner.GetConfig().addRoleItemRefreshTime);
            }
        }

        private int __currentIndex;
        private SkillGroupNode[] __skillGroupList;
        private Node[] __refreshNodes;
        private FFloat __currentTime;
        private AbstractCommonMode __ownerLogic;

        public RoleItemRefreshLogic(AbstractCommonMode ownerLogic)
        {
            __ownerLogic = ownerLogic;
            __currentTime = new FFloat(__ownerLogic.GetConfig().addRoleItemStartRefreshTime);

            __currentIndex = 0;
            // The deck size comes from camp 0's array; camp 1's array needs at least as many
            // entries.
            __skillGroupList = new SkillGroupNode[__ownerLogic.modeData.teamCamps[0].teamSkillGroupIdArray.Length];

            for (int i = __skillGroupList.Length - 1; i >= 0; i--)
            {
                __skillGroupList[i] = new SkillGroupNode();
            }

            RefreshSkillQueue();
            var count = __ownerLogic.GetConfig().addRoleItemPositions.Length;
            this.__refreshNodes = new Node[count];

            for (int i = count - 1; i >= 0; i--)
            {
                __refreshNodes[i] = new Node(this);
            }
        }

        public AbstractCommonConfig GetConfig()
        {
            return __ownerLogic.GetConfig();
        }

        /// <summary>
        /// Hands out deck entries in order and reshuffles once all have been used. Example with 3
        /// entries: calls 1 to 3 return the shuffled entries, and call 4 reshuffles and returns the
        /// new first one. Create copies the ids right away, so a later refill cannot change an item
        /// already spawned.
        /// </summary>
        private SkillGroupNode GetSkillGroupNodeFromQueue()
        {
            if (__currentIndex == __skillGroupList.Length)
            {
                RefreshSkillQueue();
                __currentIndex = 0;
            }

            var node = __skillGroupList[__currentIndex];
            __currentIndex++;
            return node;
        }

        /// <summary>
        /// 重新填充技能组刷新队列并随机打乱
        /// </summary>
        private void RefreshSkillQueue()
        {
            int index;
            int count = __skillGroupList.Length;
            // Refills in index order before shuffling, so each pair always joins the same index of
            // the two camps' arrays.
            for (index = 0; index < count; index++)
            {
                __skillGroupList[index].SetGroupId(__ownerLogic.modeData.teamCamps[0].teamSkillGroupIdArray[index],
                    __ownerLogic.modeData.teamCamps[1].teamSkillGroupIdArray[index]);
            }

            //逻辑随机数洗牌(各端一致)
            for (index = count - 1; index > 0; index--)
            {
                // Swaps from the last entry downward. The modulo maps a result equal to index + 1
                // back to 0, keeping swapIndex within 0..index; for index 3, a draw of 2.7 gives
                // 2.
                int swapIndex = (int)__ownerLogic.mainLogic.logicRandom.NextFloat(0, index + 1) % (index + 1);
                var node = __skillGroupList[index];
                __skillGroupList[index] = __skillGroupList[swapIndex];
                __skillGroupList[swapIndex] = node;
            }

            __currentIndex = 0;
        }

        public void Run(FFloat elapse)
        {
            var refreshNodeCount = __refreshNodes.Length;
            // Start phase: once the initial countdown crosses zero it is pinned at -1 and every
            // slot spawns. From then on only the per-slot cooldowns below are used.
            if (__currentTime > 0)
            {
                __currentTime -= elapse;

                if (__currentTime <= 0)
                {
                    __currentTime = new FFloat(-1);
                    for (int i = 0; i < refreshNodeCount; i++)
                    {
                        var node = __refreshNodes[i];
                        node.currentCDTime = new FFloat(-1);
                        var skillGroupNode = GetSkillGroupNodeFromQueue();
                        node.Create(
                            skillGroupNode.camp0GroupId,
                            skillGroupNode.camp1GroupId,
                            GetConfig().addRoleItemPositions[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < refreshNodeCount; i++)
                {
                    var node = __refreshNodes[i];
                    // Slots at -1 hold an item and are skipped. A slot respawns at its own
                    // position once the cooldown set by OnRemoved runs out.
                    if (node.currentCDTime > 0)
                    {
                        node.currentCDTime -= elapse;
                        if (node.currentCDTime <= 0)
                        {
                            node.currentCDTime = new FFloat(-1);
                            var skillGroupNode = GetSkillGroupNodeFromQueue();
                            node.Create(
                                skillGroupNode.camp0GroupId,
                                skillGroupNode.camp1GroupId,
                                GetConfig().addRoleItemPositions[i]);
                        }
                    }
                }
            }
        }
    }
}
