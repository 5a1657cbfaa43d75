/*
 * Spawns health pickups at configured positions in two sizes. Each position is a Node; a node sits
 * in its size's pending list until refreshed, then leaves it, and rejoins when its item is
 * removed, so only emptied positions are refilled. Small pickups refresh on a repeating timer from
 * the start. Big pickups refresh once, after the delay armed by OnBossStart. Run must be called
 * every tick.
 */
using System.Collections.Generic;
using UnityEngine;
using War.AttackorScript.TerrainItem;
using Utils;

namespace War.GameMode.Logic
{
    public class GameItemLogic
    {
        public class Node
        {
            public int index;
            public bool isBig;
            public GameItemLogic ownerLogic;

            /// <summary>
            /// Spawns the item for this slot: the config index is chosen by size, the attackor is
            /// built by the skill manager, placed at the slot's configured position and registered.
            /// The removal callback is what makes the slot eligible again.
            /// </summary>
            public void Create(bool isBig)
            {
                this.isBig = isBig;
                var itemConfigIndex = isBig ? ownerLogic.__owner.BigAddHPItemConfigIndex : ownerLogic.__owner.AddHPItemConfigIndex;

                var attackor = ownerLogic.__owner.mainLogic.
                    skillManager.CreateSkillTerrainAttackor(itemConfigIndex, -1, -1) as AddHPItemAttackor;

                attackor.itemRemoveHandler += this.OnRemoved;
                attackor.position = isBig ?
                    ownerLogic.GetConfig().bigAddHPItemPositions[index] :
                    ownerLogic.GetConfig().addHPItemPositions[index];

                ownerLogic.__owner.mainLogic.skillManager.AddSkillNode(attackor);
            }

            /// <summary>
            /// Returns the slot to its pending list, so the next refresh of that size recreates it.
            /// </summary>
            private void OnRemoved()
            {
                if (isBig)
                    ownerLogic.__bigAddHPItemRefreshNodes.Add(this);
                else
                    ownerLogic.__addHPItemRefreshNodes.Add(this);
            }
        }

        private AbstractCommonMode __owner;
        private FFloat __currentAddHPItemRefreshTime;
        private FFloat __currentBigAddHPItemRefreshTime;

        private List<Node> __addHPItemRefreshNodes;
        private List<Node> __bigAddHPItemRefreshNodes;

        public GameItemLogic(AbstractCommonMode mode)
        {
            this.__owner = mode;

            __addHPItemRefreshNodes = new List<Node>();
            __bigAddHPItemRefreshNodes = new List<Node>();

            // Small items first appear after addHPItemStartRefreshTime. The big timer starts at
            // -1, meaning disabled until OnBossStart.
            __currentAddHPItemRefreshTime = new FFloat(GetConfig().addHPItemStartRefreshTime);
            __currentBigAddHPItemRefreshTime = new FFloat(-1);

            // 补血道具.
            for (int i = 0; i < GetConfig().addHPItemPositions.Length; ++i)
            {
                // Every slot starts pending, so the first refresh fills all positions.
                var node = new Node();
                node.ownerLogic = this;
                node.isBig = false;
                node.index = i;

                __addHPItemRefreshNodes.Add(node);
            }

            // 大补血道具.
            for (int i = 0; i < __owner.GetConfig().bigAddHPItemPositions.Length; ++i)
            {
                var node = new Node();
                node.ownerLogic = this;
                node.isBig = true;
                node.index = i;

                __bigAddHPItemRefreshNodes.Add(node);
            }
        }

        public AbstractCommonConfig GetConfig()
        {
            return __owner.GetConfig();
        }

        /// <summary>
        /// 刷新补血道具
        /// </summary>
        /// <param name="isBig">是否刷新大补道具</param>
        private void RefreshAddHPItem(bool isBig)
        {
            // Recreates only the pending slots and then empties the list; slots whose item is
            // still present are not in it.
            var addTerrainItemNodes = isBig ? __bigAddHPItemRefreshNodes : __addHPItemRefreshNodes;

            for (int i = 0; i < addTerrainItemNodes.Count; ++i)
            {
                addTerrainItemNodes[i].Create(isBig);
            }

            addTerrainItemNodes.Clear();
        }

        public void OnBossStart()
        {
            // Arms the single big-item refresh that Run performs.
            __currentBigAddHPItemRefreshTime = new FFloat(__owner.GetConfig().bigAddHPItemRefreshTime);
        }

        public void Run(FFloat elapse)
        {
            // -------------------------------- 补血道具 --------------------------------    
            __currentAddHPItemRefreshTime -= elapse;
            // The small timer restarts every addHPItemRefreshCD even when no slot is pending.
            // Example: with a start time of 10 and a CD of 30, refreshes happen at 10, 40 and 70
            // seconds of ticks.
            if (__currentAddHPItemRefreshTime <= 0f)
            {
                __currentAddHPItemRefreshTime = new FFloat(__owner.GetConfig().addHPItemRefreshCD);
                RefreshAddHPItem(false);
            }

            // ------------------------------- 大补血道具 --------------------------------
            if (__currentBigAddHPItemRefreshTime >= 0f)
            {
                __currentBigAddHPItemRefreshTime -= elapse;
                if (__currentBigAddHPItemRefreshTime <= 0f)
                {
                    // Set back to -1, so big items refresh once for each OnBossStart call.
                    __currentBigAddHPItemRefreshTime = new FFloat(-1);
                    RefreshAddHPItem(true);
                }
            }

        }
    }
}
