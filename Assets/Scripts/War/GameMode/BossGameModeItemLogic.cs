/*
 * Spawns health items at fixed positions: normal ones on a repeating cooldown from the start of
 * the match, and big ones once after each boss summon. Each position is a Node. A node waits in a
 * pending list, leaves it when its item is created, and adds itself back when that item's removal
 * event fires. As a result, each refresh recreates only the items that are gone.
 */
using System.Collections.Generic;
using Utils;
using War.AttackorScript.TerrainItem;

namespace War.GameMode
{
    public partial class BossGameMode
    {
        /// <summary>
        /// 物品逻辑
        /// </summary>
        public class ItemLogic
        {
            /// <summary>
            /// 节点
            /// </summary>
            public class Node
            {
                /// <summary>
                /// Index into addHPItemPositions or bigAddHPItemPositions, depending on isBig.
                /// </summary>
                public int index;
                public bool isBig;
                public ItemLogic ownerLogic;

                /// <summary>
                /// 创建战力道具
                /// </summary>
                /// <param name="isBig"></param>
                public void Create(bool isBig)
                {
                    this.isBig = isBig;
                    // Big and normal items differ only in their table row and position array.
                    int addHPItemConfigIndex = isBig ? ownerLogic.__owner.__bigAddHPItemConfigIndex : ownerLogic.__owner.__addHPItemConfigIndex;
                    AddHPItemAttackor attackor = ownerLogic.__owner.mainLogic.skillManager.
                        CreateSkillTerrainAttackor(addHPItemConfigIndex, -1, -1) as AddHPItemAttackor;
                    // Removal puts the node back on its pending list for the next refresh.
                    attackor.itemRemoveHandler += OnRemoved;
                    attackor.position = isBig ? ownerLogic.__owner.bossConfig.bigAddHPItemPositions[index] : ownerLogic.__owner.bossConfig.addHPItemPositions[index];
                    ownerLogic.__owner.mainLogic.skillManager.AddSkillNode(attackor);
                }

                /// <summary>
                /// 移除回调
                /// </summary>
                private void OnRemoved()
                {
                    if (isBig) ownerLogic.__bigAddHPItemRefreshNodes.Add(this);
                    else ownerLogic.__addHPItemRefreshNodes.Add(this);
                }
            }

            private BossGameMode __owner;
            private FFloat __currentAddHPItemRefreshTime;           //战力道具维持时间
            private FFloat __currentBigAddHPItemRefreshTime;        //一波流道具维持时间
            private List<Node> __addHPItemRefreshNodes;             //战力道具节点组（刷新完后从里面摘除）
            private List<Node> __bigAddHPItemRefreshNodes;          //一波流道具节点组（刷新完后从里面摘除）

            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="mode"></param>
            public ItemLogic(BossGameMode mode)
            {
                __owner = mode;
                __addHPItemRefreshNodes = new List<Node>();
                __bigAddHPItemRefreshNodes = new List<Node>();
                __currentAddHPItemRefreshTime = new FFloat(mode.bossConfig.addHPItemStartRefreshTime);
                // -1 keeps big items off until OnBossStart sets a delay.
                __currentBigAddHPItemRefreshTime = new FFloat(-1);

                int i;
                int len = __owner.bossConfig.addHPItemPositions.Length;
                Node node;
                for(i = 0; i < len; ++i)
                {
                    node = new Node();
                    node.ownerLogic = this;
                    node.isBig = false;
                    node.index = i;
                    __addHPItemRefreshNodes.Add(node);
                }
                len = __owner.bossConfig.bigAddHPItemPositions.Length;
                for (i = 0; i < len; ++i)
                {
                    node = new Node();
                    node.ownerLogic = this;
                    node.isBig = true;
                    node.index = i;
                    __bigAddHPItemRefreshNodes.Add(node);
                }
            }

            /// <summary>
            /// 刷新战力道具
            /// </summary>
            private void RefreshAddHPItem(bool isBig)
            {
                List< Node> addHPItemRefreshNodes = isBig ? __bigAddHPItemRefreshNodes : __addHPItemRefreshNodes;
                int i;
                int len = addHPItemRefreshNodes.Count;
                // Creates every pending node and then empties the list; nodes come back only
                // through OnRemoved.
                for (i = 0; i < len; ++i) addHPItemRefreshNodes[i].Create(isBig);
                addHPItemRefreshNodes.Clear();
            }

            /// <summary>
            /// Boss开始
            /// </summary>
            public void OnBossStart()
            {
                // Each summon restarts the delay, even if an earlier one is still running.
                __currentBigAddHPItemRefreshTime = new FFloat(__owner.bossConfig.bigAddHPItemRefreshTime);
            }

            /// <summary>
            /// 运行
            /// </summary>
            /// <param name="elapse"></param>
            public void Run(FFloat elapse)
            {
                __currentAddHPItemRefreshTime -= elapse;
                // With a start time of 10 and a cooldown of 20, for example, items appear at 10 s
                // and then every 20 s, at positions whose items were removed.
                if (__currentAddHPItemRefreshTime <= 0f)
                {
                    __currentAddHPItemRefreshTime = new FFloat(__owner.bossConfig.addHPItemRefreshCD);
                    RefreshAddHPItem(false);
                }
                if (__currentBigAddHPItemRefreshTime >= 0f)
                {
                    __currentBigAddHPItemRefreshTime -= elapse;
                    if (__currentBigAddHPItemRefreshTime <= 0f)
                    {
                        // Returns to -1, so big items appear once per summon.
                        __currentBigAddHPItemRefreshTime = new FFloat(-1);
                        RefreshAddHPItem(true);
                    }
                }
            }
        }
    }
}
