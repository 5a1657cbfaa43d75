/*
 * A minimap. Init spawns its own camera and builds one MapNode per flower position, one boss node,
 * and one node per player, with own camp before enemies. It keeps the nodes in __dynamicNodes,
 * with dictionaries from flower or role index to array position. Game-mode events show and
 * recolour boss and flower nodes, and friendly players' nodes pulse when those players hit or are
 * hurt. On every roleEndFrameHandler call, player nodes are repositioned and enemies are shown
 * only while inside a friendly role's sight. Destroy must be called to remove the camera and every
 * subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using War;
using War.GameMode;
using GameUtils;
using Table;
using PFUI;

namespace War.UI
{
    public class TinyMapUI : MonoBehaviour
    {
        /// <summary>
        /// Cast to int to index typeColors, so typeColors must follow this order and hold at least
        /// six entries.
        /// </summary>
        public enum NodeType
        {
            CLIENT_PLAYER,
            FRIEND_PLAYER,
            ENEMY_BOSS,
            FRIEND_BOSS,
            FLOWER,
            ENEMY_PLAYER,
        }
        /// <summary>
        /// Cast to int to index flowerIcons, so the icons must follow this order.
        /// </summary>
        public enum FlowerType
        {
            UN_OCC,
            SELF,
            ENEMY,
        }
        public class MapNode
        {
            public NodeType type;
            public Image uiBorder;
            public Image uiImageNode;
            public RectTransform uiImageTransform;
            /// <summary>
            /// The flower position index for flowers, the player's index (also used as a warRoles
            /// index) for players, and -1 for the boss.
            /// </summary>
            public int index;
            public Animator nodeAnimator;
            /// <summary>
            /// Set only on flower nodes; null for every other type.
            /// </summary>
            public GameObject leida;

            public void Play()
            {
                nodeAnimator.SetTrigger(Animator.StringToHash("Play"));
            }
        }
        public static string RES_NAME = "UI/War/TinyMap";
        public RawImage uiRawImage;
        public RectTransform uiNodeTransfrom;
        public Sprite[] flowerIcons;
        public Color[] typeColors;
        public Camera cameraPrefab;
        public GameObject mapNodePrefab;
        public GameObject flowerLeiDaPrefab;

        private WarLogic __mainLogic;
        private MapNode[] __dynamicNodes;
        private Camera __uiCamera;
        private Camera __mainCamera;
        private Camera __tinyCamera;
        /// <summary>
        /// The client player's index; its camp decides friend versus enemy throughout.
        /// </summary>
        private int __selfPlayerIndex;
        /// <summary>
        /// Position of the boss node in __dynamicNodes; stays -1 when the mode is not a
        /// BossGameMode.
        /// </summary>
        private int __bossIndex;

        private Dictionary<int, int> __flowerIndexMap;
        private Dictionary<int, int> __playerIndexMap;

        public static TinyMapUI Create()
        {
            TinyMapUI prefab = Resources.Load<TinyMapUI>(RES_NAME);
            TinyMapUI node = GameObject.Instantiate<TinyMapUI>(prefab);
            node.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy), false);
            return node;
        }
        /// <summary>
        /// This method removes the spawned camera and the handlers, which destroying the GameObject
        /// alone would leave behind.
        /// </summary>
        public void Destroy()
        {
            GameObject.Destroy(__tinyCamera.gameObject);
            var mode = __mainLogic.warGameMode as BossGameMode;
            if (mode != null)
            {
                mode.bossStartHandler -= OnBossStart;
                mode.bossDeadHandler -= OnBossDead;
                mode.flowerStartEventHandler -= OnFlowerStart;
                mode.flowerHideEventHandler -= OnFlowerEnd;
                mode.flowerCampOccCompleteEventHandler -= OnFlowerCampComplete;
            }
            WarRole warRole;
            MapNode node;
            int li, leni = __dynamicNodes.Length;
            for (li = 0; li < leni; ++li)
            {
                node = __dynamicNodes[li];
                // Hit and HP handlers were added only for own-camp players in Init, so only those
                // are unsubscribed.
                if (node.type == NodeType.FRIEND_PLAYER || node.type == NodeType.CLIENT_PLAYER)
                {
                    warRole = __mainLogic.warRoles[node.index];
                    warRole.endAttackHandler -= OnRoleHitTarget;
                    warRole.roleItemHitTargetRoleHandler -= OnRoleItemHitTarget;
                    warRole.roleResboundHitTargetRoleHandler -= OnRoleItemHitTarget;
                    warRole.roleSkillHitTargetRoleHandler -= OnRoleSkillHitTarget;
                    warRole.roleHPChangedHandler -= OnPlayerHitted;
                }
            }
            __mainLogic.roleEndFrameHandler -= OnEnterFrame;
            GameObject.Destroy(gameObject);
        }
        public void Init(WarLogic mainLogic, int clientPlayerIndex)
        {
            __mainLogic = mainLogic;
            __mainCamera = Camera.main;
            __uiCamera = GameRoot.instance.uiCamera;
            // The camera is instantiated outside this object's hierarchy, which is why Destroy
            // removes it separately.
            __tinyCamera = GameObject.Instantiate(cameraPrefab);
            __flowerIndexMap = new Dictionary<int, int>();
            __playerIndexMap = new Dictionary<int, int>();
            __bossIndex = -1;
            __selfPlayerIndex = clientPlayerIndex;
            List<MapNode> nodeList = new List<MapNode>();
            BossGameMode mode = __mainLogic.warGameMode as BossGameMode;
            int i, lenIterator;
            MapNode node;
            if (mode != null)
            {
                // Flower nodes take __dynamicNodes positions 0 to count-1, and the boss node takes
                // the next position.
                lenIterator = mode.bossConfig.flowerPositions.Length;
                for (i = 0; i < lenIterator; ++i)
                {
                    node = __CreateNode(NodeType.FLOWER, i);
                    node.uiImageTransform.anchoredPosition = ComputeUIPositionFromWorldPosition(mode.bossConfig.flowerPositions[i]);
                    // Flower nodes start hidden; OnFlowerStart reveals them.
                    node.uiImageTransform.gameObject.SetActive(false);
                    __flowerIndexMap.Add(node.index, nodeList.Count);
                    nodeList.Add(node);
                }
                node = __CreateNode(NodeType.ENEMY_BOSS, -1);
                node.uiImageTransform.anchoredPosition = ComputeUIPositionFromWorldPosition(mode.bossConfig.bossPosition);
                // Hidden until OnBossStart; its icon is loaded then, because the boss role is not
                // known here.
                node.uiImageTransform.gameObject.SetActive(false);
                __bossIndex = nodeList.Count;
                nodeList.Add(node);
                mode.bossStartHandler += OnBossStart;
                mode.bossDeadHandler += OnBossDead;
                mode.flowerStartEventHandler += OnFlowerStart;
                mode.flowerHideEventHandler += OnFlowerEnd;
                mode.flowerCampOccCompleteEventHandler += OnFlowerCampComplete;
            }
            int camp = __mainLogic.GetWarPlayerByIndex(clientPlayerIndex).camp;
            WarPlayer player;
            RoleTable roleTable = GameTableManager.instance.GetTable<RoleTable>();
            lenIterator = __mainLogic.warPlayerIndices.Length;
            for (i = 0; i < lenIterator; ++i)
            {
                player = __mainLogic.GetWarPlayerByIndex(i);
                if (player.camp == camp)
                {
                    // Own-camp players are visible from the start; only the client player gets the
                    // CLIENT_PLAYER colour.
                    node = __CreateNode(clientPlayerIndex == i ? NodeType.CLIENT_PLAYER : NodeType.FRIEND_PLAYER, player.index);
                    node.uiImageNode.sprite = Resources.Load(roleTable.configs[player.configIndex].icon, typeof(Sprite)) as Sprite;
                    __playerIndexMap.Add(node.index, nodeList.Count);
                    nodeList.Add(node);
                    player.endAttackHandler += OnRoleHitTarget;
                    player.roleItemHitTargetRoleHandler += OnRoleItemHitTarget;
                    // Item and rebound hits share a signature, so both use OnRoleItemHitTarget.
                    player.roleResboundHitTargetRoleHandler += OnRoleItemHitTarget;
                    player.roleSkillHitTargetRoleHandler += OnRoleSkillHitTarget;
                    player.roleHPChangedHandler += OnPlayerHitted;
                }
            }
            // Enemy nodes are added after all friendly ones and start hidden; OnEnterFrame decides
            // their visibility.
            for (i = 0; i < lenIterator; ++i)
            {
                player = __mainLogic.GetWarPlayerByIndex(i);
                if (player.camp != camp)
                {
                    node = __CreateNode(NodeType.ENEMY_PLAYER, player.index);
                    node.uiImageTransform.gameObject.SetActive(false);
                    node.uiImageNode.sprite = Resources.Load(roleTable.configs[player.configIndex].icon, typeof(Sprite)) as Sprite;
                    __playerIndexMap.Add(node.index, nodeList.Count);
                    nodeList.Add(node);
                }
            }
            // The array is fixed after Init; both dictionaries store positions in it.
            __dynamicNodes = nodeList.ToArray();
            __mainLogic.roleEndFrameHandler += OnEnterFrame;
        }
        /// <summary>
        /// Projects through the minimap camera to its screen pixels, then scales by the RawImage
        /// rect size over its texture size. A 256x256 texture shown in a 128x128 rect gives a scale
        /// of 0.5, so pixel (200, 100) becomes anchoredPosition (100, 50).
        /// </summary>
        private Vector3 ComputeUIPositionFromWorldPosition(Vector3 worldPosition)
        {
            Vector3 result = __tinyCamera.WorldToScreenPoint(worldPosition);
            RectTransform imageRect = uiRawImage.transform as RectTransform;
            Rect localRect = imageRect.rect;
            float scaleX = localRect.width / uiRawImage.texture.width;
            float scaleY = localRect.height / uiRawImage.texture.height;
            result.x *= scaleX; result.y *= scaleY;
            return result;
        }
        private MapNode __CreateNode(NodeType eType, int index)
        {
            MapNode node = new MapNode();
            node.type = eType;
            node.index = index;
            GameObject go = GameObject.Instantiate<GameObject>(mapNodePrefab);
            go.transform.SetParent(uiNodeTransfrom, false);
            node.uiImageNode = go.transform.GetChild(0).GetComponent<Image>();
            node.nodeAnimator = go.GetComponent<Animator>();
            node.uiImageTransform = go.transform as RectTransform;
            node.uiBorder = go.transform.GetChild(1).GetComponent<Image>();
            // The border colour comes from the type; OnBossStart recolours it when the boss node's
            // type changes.
            node.uiBorder.color = typeColors[(int)eType];
            if (eType == NodeType.FLOWER)
            {
                GameObject flowergo = GameObject.Instantiate(flowerLeiDaPrefab);
                flowergo.transform.SetParent(go.transform, false);
                // Flower nodes get an extra child from flowerLeiDaPrefab at 0.6 scale, toggled by
                // the flower events.
                flowergo.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                node.leida = flowergo;
            }
            return node;
        }
        private void OnBossStart(int roleIndex, int camp)
        {
            MapNode node = __dynamicNodes[__bossIndex];
            // The boss icon is loaded only on the first start and reused on later starts.
            if (node.uiImageNode.sprite == null)
            {
                node.uiImageNode.sprite = Resources.Load<Sprite>(GameTableManager.instance.GetTable<RoleTable>().configs[__mainLogic.warRoles[roleIndex].configIndex].icon);
            }
            node.uiImageTransform.gameObject.SetActive(true);
            // Becomes FRIEND_BOSS when the boss camp equals the client's camp, otherwise
            // ENEMY_BOSS, and the border colour follows.
            node.type = __mainLogic.GetWarPlayerByIndex(__selfPlayerIndex).camp == camp ? NodeType.FRIEND_BOSS : NodeType.ENEMY_BOSS;
            node.uiBorder.color = typeColors[(int)node.type];
            node.Play();
        }
        private void OnBossDead(int roleIndex)
        {
            MapNode node = __dynamicNodes[__bossIndex];
            node.uiImageTransform.gameObject.SetActive(false);
        }
        private void OnRoleItemHitTarget(int targetRoleIndex, int lostHP, int sourceRoleIndex)
        {
            __PlayNode(sourceRoleIndex);
        }
        private void OnRoleSkillHitTarget(int targetRoleIndex, int damage, bool isCrit, int sourceRoleIndex)
        {
            __PlayNode(sourceRoleIndex);
        }
        private void OnRoleHitTarget(WarRole targetRole, int sourceRoleIndex)
        {
            __PlayNode(sourceRoleIndex);
        }
        private void OnPlayerHitted(int sourceHP, int currentHP, int sourceRoleIndex)
        {
            // Only HP drops pulse the node; heals and unchanged HP do not.
            if (currentHP < sourceHP)
            {
                __PlayNode(sourceRoleIndex);
            }
        }
        /// <summary>
        /// The source can be any role. A non-player role has no entry and is ignored. An enemy that
        /// hurts a friendly player has its own node pulsed.
        /// </summary>
        private void __PlayNode(int roleIndex)
        {
            int nodeIndex;
            if (__playerIndexMap.TryGetValue(roleIndex, out nodeIndex)) __dynamicNodes[nodeIndex].Play();
        }
        private void OnFlowerStart()
        {
            MapNode node;
            Dictionary<int, int>.Enumerator itr = __flowerIndexMap.GetEnumerator();
            BossGameMode mode = __mainLogic.warGameMode as BossGameMode;
            int clientCamp = __mainLogic.GetWarPlayerByIndex(__selfPlayerIndex).camp;
            while (itr.MoveNext())
            {
                node = __dynamicNodes[itr.Current.Value];
                node.uiImageTransform.gameObject.SetActive(true);
                // currentFlowers is indexed by the same flower index as
                // bossConfig.flowerPositions.
                int camp = mode.flowerManager.currentFlowers[itr.Current.Key].ownerCamp;
                // ownerCamp 2 selects the unoccupied icon. Otherwise the icon is chosen by the
                // client's camp: with client camp 0, owner 0 gives the self icon and owner 1 gives
                // the enemy icon.
                node.uiImageNode.sprite = camp == 2 ? flowerIcons[(int)FlowerType.UN_OCC] : clientCamp == camp ? flowerIcons[(int)FlowerType.SELF] : flowerIcons[(int)FlowerType.ENEMY];
                node.leida.SetActive(true);
            }
        }
        private void OnFlowerCampComplete(int index, int camp)
        {
            MapNode node = __dynamicNodes[__flowerIndexMap[index]];
            int clientCamp = __mainLogic.GetWarPlayerByIndex(__selfPlayerIndex).camp;
            node.uiImageNode.sprite = camp == 2 ? flowerIcons[(int)FlowerType.UN_OCC] : clientCamp == camp ? flowerIcons[(int)FlowerType.SELF] : flowerIcons[(int)FlowerType.ENEMY];
            // The extra flower child is hidden once a capture completes; OnFlowerStart shows it
            // again.
            node.leida.SetActive(false);
        }
        private void OnFlowerEnd()
        {
            MapNode node;
            Dictionary<int, int>.Enumerator itr = __flowerIndexMap.GetEnumerator();
            while (itr.MoveNext())
            {
                node = __dynamicNodes[itr.Current.Value];
                node.uiImageTransform.gameObject.SetActive(false);
                node.leida.SetActive(false);
            }
        }
        /// <summary>
        /// Two passes in one call. The first moves every player node and hides every visible enemy
        /// node. The second re-shows enemies in sight, so visibility is recomputed each call
        /// without flicker between frames. The cost is friendly roles times players.
        /// </summary>
        private void OnEnterFrame(Utils.FFloat elapse)
        {
            WarRole warRole;
            MapNode node;
            Dictionary<int, int>.Enumerator itr = __playerIndexMap.GetEnumerator();
            int clientCamp = __mainLogic.GetWarPlayerByIndex(__selfPlayerIndex).camp;
            while (itr.MoveNext())
            {
                node = __dynamicNodes[itr.Current.Value];
                warRole = __mainLogic.warRoles[node.index];
                node.uiImageTransform.anchoredPosition = ComputeUIPositionFromWorldPosition(warRole.GetPosition());
                if (node.type == NodeType.ENEMY_PLAYER && node.uiImageTransform.gameObject.activeSelf)
                    node.uiImageTransform.gameObject.SetActive(false);
            }
            itr = __playerIndexMap.GetEnumerator();
            WarPlayer player;
            int li, leni = __mainLogic.warPlayerIndices.Length;
            Utils.FFloat eyeRadius;
            RoleTable.Config roleConfig;
            GameObject ngo;
            while (itr.MoveNext())
            {
                node = __dynamicNodes[itr.Current.Value];
                warRole = __mainLogic.warRoles[node.index];
                // Only roles in the client's camp provide sight.
                if(warRole.camp == clientCamp)
                {
                    eyeRadius = GameTableManager.instance.GetTable<RoleTable>().configs[warRole.configIndex].eyeRadius;
                    for(li = 0; li < leni; ++li)
                    {
                        player = __mainLogic.GetWarPlayerByIndex(li);
                        // Dead or non-targetable enemies stay hidden even when in range.
                        if(player.camp != clientCamp && player.isTarget && !player.roleStateManager.HasState(ActionDisableTable.ActionType.DIE))
                        {
                            roleConfig = GameTableManager.instance.GetTable<RoleTable>().configs[player.configIndex];
                            // Both values are rounded to float and summed. With eyeRadius 8 and
                            // roleRadius 0.5, an enemy 8.4 away is shown and one 8.6 away is not.
                            if(Vector3.Distance(player.GetPosition(), warRole.GetPosition()) <= eyeRadius.toRoundFloat() + roleConfig.roleRadius.toRoundFloat())
                            {
                                ngo = __dynamicNodes[__playerIndexMap[player.index]].uiImageTransform.gameObject;
                                if (!ngo.activeSelf) ngo.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }
}
