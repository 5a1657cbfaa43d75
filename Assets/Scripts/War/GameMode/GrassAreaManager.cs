/*
 * Gives each living role that stands inside a grass area a sneak buff, and removes the buff when
 * the role leaves or dies. On every Run, each role's position is tested against the grass
 * colliders' bounds. The buff added for each role index is remembered, so a role holds at most one
 * grass buff from here, and a buff removed elsewhere is added again while the role stays in grass.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using War.GameMode.Config;

namespace War.GameMode
{
    /// <summary>
    /// 草丛：活着的角色在草丛区域里时带着潜行buff，离开时移除
    /// </summary>
    public class GrassAreaManager
    {
        private GrassAreaGroupConfig[] __configs;
        private int __buffConfigIndex;
        private WarLogic __mainLogic;
        private Dictionary<int, int> __roleBuffs = new Dictionary<int, int>();     //角色下标 -> 潜行buff下标

        public GrassAreaManager(GrassAreaGroupConfig[] configs, int grassSneakBuffId, WarLogic mainLogic)
        {
            __configs = configs;
            __mainLogic = mainLogic;
            // The buff id is converted once to the table index that AddBuffer expects.
            __buffConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[grassSneakBuffId];
        }

        /// <summary>
        /// 位置所在草丛的组，不在草丛返回 -1
        /// </summary>
        public int GetGrassGroup(Vector3 position)
        {
            for (int i = 0; i < __configs.Length; ++i)
            {
                // The test uses each collider's axis-aligned bounds, not its exact shape, and the
                // first matching config decides the group.
                if (__configs[i].GetComponent<Collider>().bounds.Contains(position)) return __configs[i].groupId;
            }
            return -1;
        }

        public void Run(FFloat elapse)
        {
            List<WarRole> roles = __mainLogic.warRoles;
            for (int i = 0; i < roles.Count; ++i)
            {
                bool inGrass = !roles[i].isDead && GetGrassGroup(roles[i].GetPosition()) != -1;
                int buffIndex;
                // A stored buff that the pool already marks as removed counts as missing, so a new
                // one is added while the role is still in grass.
                bool hasBuff = __roleBuffs.TryGetValue(i, out buffIndex) && !__mainLogic.bufferManager.bufferPool[buffIndex].isRemoved;
                if (inGrass && !hasBuff)
                {
                    // The role is both the source and the target of its own sneak buff.
                    __roleBuffs[i] = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, i, i);
                }
                else if (!inGrass && hasBuff)
                {
                    __mainLogic.bufferManager.RemoveBuffer(buffIndex);
                    // The entry is dropped so that re-entering grass later adds a new buff.
                    __roleBuffs.Remove(i);
                }
            }
        }
    }
}
