/*
 * A per-player scoreboard for the boss game mode. Awake builds one PlayerNode per row transform,
 * self rows first and enemy rows after, by reading children at fixed positions. ShowUI(true)
 * subscribes to the mode's score and death-timer events and to each player's talent, death and
 * relive events. It then maps every player index to a row and fills that row from current state.
 * ShowUI(false) removes the same subscriptions. Every handler finds its row through
 * __playerIndex2NodeMap, so the handlers work only after ShowUI(true) has built the map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Table;
using PFUI;
using GameUtils;
using War.GameMode;

namespace War.UI
{
    public class TeamInfoUI : TUINode<TeamInfoUI>
    {
        /// <summary>
        /// Cached widget references for one row, so event handlers avoid walking the hierarchy.
        /// </summary>
        private class PlayerNode
        {
            public Image uiHeroIcon;
            public Text uiDeadLast;
            public Text uiPlayerName;
            public Text uiKillNum;
            public Text uiAssisNum;
            public Text uiAddTeamScore;
            public Image[] uiTanlentImages;
            public RectTransform uiFlagPos;
        }
        public const string RES_NAME = "UI/War/TeamInfo";
        public Text uiSelfTeamScore;
        public Text uiOtherTeamScore;
        public Transform[] selfPlayerItems;
        public Transform[] enemyPlayerItems;
        public GameObject flagGameSource;

        /// <summary>
        /// True when player 0's camp differs from the client player's camp; passed to the slot
        /// mapping in ShowUI.
        /// </summary>
        private bool __isInvert;
        private List<PlayerNode> __playerNodes;
        /// <summary>
        /// Player index to position in __playerNodes; a new map is built on every ShowUI(true).
        /// </summary>
        private Dictionary<int, int> __playerIndex2NodeMap;

        private void Awake()
        {
            int i, leni;
            // A missing array counts as empty. The order matters: self rows take node indices 0 to
            // selfCount-1 and enemy rows follow, which is the index space the slot mapping returns
            // into.
            leni = selfPlayerItems != null ? selfPlayerItems.Length : 0;
            __playerNodes = new List<PlayerNode>();
            for (i = 0; i < leni; ++i)
                __playerNodes.Add(GetPlayerNodeFromTransform(selfPlayerItems[i]));
            leni = enemyPlayerItems != null ? enemyPlayerItems.Length : 0;
            for ( i = 0; i < leni; ++i)
                __playerNodes.Add(GetPlayerNodeFromTransform(enemyPlayerItems[i]));

        }
        /// <summary>
        /// Depends on a fixed child layout of each row. Child 1 holds the hero icon (its child 0)
        /// and the death text (its child 1). Child 2 holds the name. Children 3, 5 and 7 are the
        /// kill, assist and score texts. Children 8-11 are the four talent images, and child 12 is
        /// the flag position. Reordering the prefab's children breaks these lookups.
        /// </summary>
        private PlayerNode GetPlayerNodeFromTransform(Transform itemTransform)
        {
            PlayerNode node = new PlayerNode();
            node.uiHeroIcon = itemTransform.GetChild(1).GetChild(0).GetComponent<Image>();
            node.uiDeadLast = itemTransform.GetChild(1).GetChild(1).GetComponent<Text>();
            node.uiPlayerName = itemTransform.GetChild(2).GetChild(0).GetComponent<Text>();
            node.uiKillNum = itemTransform.GetChild(3).GetComponent<Text>();
            node.uiAssisNum = itemTransform.GetChild(5).GetComponent<Text>();
            node.uiAddTeamScore = itemTransform.GetChild(7).GetComponent<Text>();
            node.uiTanlentImages = new Image[4];
            for (int i = 0; i < 4; ++i)
                node.uiTanlentImages[i] = itemTransform.GetChild(8 + i).GetComponent<Image>();
            node.uiFlagPos = itemTransform.GetChild(12) as RectTransform;
            return node;
        }
        public override void ShowUI(bool isShow)
        {
            base.ShowUI(isShow);
            // Cast without a null check: this panel requires the current client game mode to be a
            // BossGameMode.
            BossGameMode gameMode = GameWarSystem.GetWarSystem().clientMode.gameMode as BossGameMode;
            WarPlayer player;
            WarLogic mainLogic = GameWarSystem.GetMainLogic();
            // The same player count drives both subscribe and unsubscribe, so every handler added
            // is later removed.
            int i, leni = mainLogic.warPlayerIndices.Length;
            if (isShow)
            {
                gameMode.playerScoreChangedHandler += OnPlayerScoreChanged;
                gameMode.teamScoreChangedHandler += OnTeamScoreChanged;
                gameMode.deadRoleElapseHandler += OnPlayeDeadRoleElapse;
                player = mainLogic.GetWarPlayerByIndex(0);
                __isInvert = player.camp != GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp;
                __playerIndex2NodeMap = new Dictionary<int, int>();
                RoleTable roleTable = GameTableManager.instance.GetTable<RoleTable>();
                for(i = 0; i < leni; ++i)
                {
                    player = mainLogic.GetWarPlayerByIndex(i);
                    player.playerSetTalentHandler += OnPlayerSetTalant;
                    player.roleDeadHandler += OnPlayerDead;
                    player.roleReliveHandler += OnPlayerRelive;
                    // The row for player i depends on the total player count, the number of rows
                    // and the invert flag.
                    int index = GameTools.GetUISlotIndexForPlayerIndex(i, mainLogic.warPlayerIndices.Length, __playerNodes.Count, __isInvert);
                    __playerIndex2NodeMap.Add(i, index);
                    PlayerNode playerNode = __playerNodes[index];
                    playerNode.uiHeroIcon.sprite = GameTools.GetResource<Sprite>(roleTable.configs[player.configIndex].icon);
                    List<int> indices = player.GetTanlentBuffIndices();
                    int j, lenIterator = indices.Count;
                    // The j-th talent buff goes to talent image j, so j must stay below the four
                    // images each row has.
                    for (j = 0; j < lenIterator; ++j)
                        SetPlayerNodeTalant(indices[j], index, j);
                    // Events fired before the panel was shown are not replayed, so counts, scores
                    // and the death state are read directly here.
                    OnPlayerKillChanged(i);
                    OnPlayerAssisChanged(i);
                    OnPlayerScoreChanged(i, gameMode.playersScore[i]);
                    // The current death state picks the initial dimmed or normal icon, the same
                    // way the live events do.
                    if (player.roleStateManager.HasState(ActionDisableTable.ActionType.DIE))
                        OnPlayerDead(player);
                    else OnPlayerRelive(player);
                }
                // Scores for camps 0 and 1 are each routed to the self or enemy text by
                // OnTeamScoreChanged.
                OnTeamScoreChanged(0, gameMode.teamScore[0]);
                OnTeamScoreChanged(1, gameMode.teamScore[1]);
            }
            else
            {
                gameMode.playerScoreChangedHandler -= OnPlayerScoreChanged;
                gameMode.teamScoreChangedHandler -= OnTeamScoreChanged;
                gameMode.deadRoleElapseHandler -= OnPlayeDeadRoleElapse;
                for(i = 0; i < leni; ++i)
                {
                    player = mainLogic.GetWarPlayerByIndex(i);
                    player.playerSetTalentHandler -= OnPlayerSetTalant;
                    player.roleDeadHandler -= OnPlayerDead;
                    player.roleReliveHandler -= OnPlayerRelive;
                }
            }
        }
        /// <summary>
        /// The kill and assist counts are read from the kill system on demand. The shown code calls
        /// these two only from ShowUI, so they refresh when the panel is shown.
        /// </summary>
        private void OnPlayerKillChanged(int playerIndex)
        {
            PlayerNode playerNode = __playerNodes[__playerIndex2NodeMap[playerIndex]];
            playerNode.uiKillNum.text = (GameWarSystem.GetWarSystem().clientMode.gameMode as BossGameMode).killSystem.playerNodes[playerIndex].playerKillNum.ToString();
        }
        private void OnPlayerAssisChanged(int playerIndex)
        {
            PlayerNode playerNode = __playerNodes[__playerIndex2NodeMap[playerIndex]];
            playerNode.uiAssisNum.text = (GameWarSystem.GetWarSystem().clientMode.gameMode as BossGameMode).killSystem.playerNodes[playerIndex].playerAssisNum.ToString();
        }
        private void SetPlayerNodeTalant(int buffIndex, int nodeIndex, int index)
        {
            // The buff pool index resolves to a buff config whose icon path is loaded as the
            // sprite.
            BuffTable.Config buffConfig = GameWarSystem.GetMainLogic().bufferManager.bufferPool[buffIndex].config;
            PlayerNode node = __playerNodes[nodeIndex];
            node.uiTanlentImages[index].sprite = GameTools.GetResource<Sprite>(buffConfig.icon);
        }
        /// <summary>
        /// The newly set talent is taken to be the last in the list, so only that image is updated;
        /// a third talent fills image 2.
        /// </summary>
        private void OnPlayerSetTalant(WarPlayer warPlayer)
        {
            List<int> buffIndices = warPlayer.GetTanlentBuffIndices();
            SetPlayerNodeTalant(buffIndices[buffIndices.Count - 1], __playerIndex2NodeMap[warPlayer.playerIndex], buffIndices.Count - 1);
        }
        /// <summary>
        /// Death shows the countdown text and halves the icon alpha; OnPlayerRelive hides the text
        /// and restores alpha 1.
        /// </summary>
        private void OnPlayerDead(WarRole warRole)
        {
            PlayerNode playerNode = __playerNodes[__playerIndex2NodeMap[(warRole as WarPlayer).playerIndex]];
            playerNode.uiDeadLast.gameObject.SetActive(true);
            Color color = playerNode.uiHeroIcon.color;
            color.a = 0.5f;
            playerNode.uiHeroIcon.color = color;
        }
        private void OnPlayerRelive(WarRole warRole)
        {
            PlayerNode playerNode = __playerNodes[__playerIndex2NodeMap[(warRole as WarPlayer).playerIndex]];
            playerNode.uiDeadLast.gameObject.SetActive(false);
            Color color = playerNode.uiHeroIcon.color;
            color.a = 1f;
            playerNode.uiHeroIcon.color = color;
        }
        /// <summary>
        /// roleIndex indexes warRoles, not players, so it is converted through the WarPlayer's
        /// playerIndex before the row lookup. The remaining time is shown via FFloat.toInt.
        /// </summary>
        private void OnPlayeDeadRoleElapse(int roleIndex, Utils.FFloat lastTime)
        {
            PlayerNode playerNode = __playerNodes[__playerIndex2NodeMap[(GameWarSystem.GetMainLogic().warRoles[roleIndex] as WarPlayer).playerIndex]];
            playerNode.uiDeadLast.text = lastTime.toInt().ToString();
        }
        private void OnPlayerScoreChanged(int playerIndex, int currentScore)
        {
            PlayerNode playerNode = __playerNodes[__playerIndex2NodeMap[playerIndex]];
            playerNode.uiAddTeamScore.text = currentScore.ToString();
        }
        private void OnTeamScoreChanged(int camp, int currentScore)
        {
            // A score is shown as self only when the camp equals the client player's camp; any
            // other camp goes to the enemy text.
            if (camp == GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp)
                uiSelfTeamScore.text = currentScore.ToString();
            else
                uiOtherTeamScore.text = currentScore.ToString();
        }
    }
}
