/*
 * Keeps a list of hero node UIs created for players. Each node is attached to the player's Spine
 * source and to the role icon from the role table. Clear destroys every node's game object and
 * empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Table;

namespace War.UI
{
    public class HeroNodeManager
    {
        private WarLogic __mainLogic;
        private List<HeroNodeUI> __nodes;

        public HeroNodeManager(WarLogic mainLogic)
        {
            __nodes = new List<HeroNodeUI>();
            __mainLogic = mainLogic;
        }

        public void PushHeroNode(int playerIndex)
        {
            var heroNode = HeroNodeUI.Create();
            var warRole = __mainLogic.GetWarPlayerByIndex(playerIndex);
            // The icon path comes from the RoleTable config at the role's configIndex, so that
            // index must be valid in the table.
            heroNode.Attach(warRole.roleActor.GetSpineGameSource(), GameUtils.GameTools.GetResource<Sprite>(GameTableManager.instance.GetTable<RoleTable>().configs[warRole.configIndex].icon));
            __nodes.Add(heroNode);
        }

        public void Clear()
        {
            var count = __nodes.Count;
            for (int i = 0; i < count; i++)
            {
                // The game objects are destroyed before the list is cleared, so no node is left in
                // the scene once it is no longer tracked.
                Object.Destroy(__nodes[i].gameObject);
            }
            __nodes.Clear();
        }
    }
}
