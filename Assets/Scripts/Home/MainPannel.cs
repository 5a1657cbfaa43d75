/*
 * Runs the home main screen. Start registers the war-notify and box-open handlers on the
 * HomeSystem's NetMsgMap, fills the currencies, red dots, room teammates and match choices, and
 * subscribes to player-data updates; OnDestroy undoes each of these. Each button handler opens a
 * prefab on a uiRoot layer through OpenScreen or a Create call, sometimes first checking that the
 * player is in a room. Matching sets isPreparedness, sends the request and waits for the war
 * notification, which switches the game state to war with the parsed message.
 */
using System.IO;
using com.storm.message;
using com.storm.message.pvp;
using com.storm.message.player;
using Logic;
using Table;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    /// <summary>
    /// 主城主界面(uiRoot第0层, 顶栏在第4层). 每个按钮在视图(UI/HomeUI/MainPannel)中连到一个OnClickXXX方法,
    /// 该方法打开其界面.
    /// </summary>
    public class MainPannel : MonoBehaviour
    {
        /// <summary>
        /// Awake moves this bar onto the fourth popup layer, so it is no longer a child of this
        /// panel; OnDestroy therefore destroys it on its own.
        /// </summary>
        public PlayerHeadUI playerHeadUI;
        public PlayerTopUI playerTopUI;
        public PlayerFooterUI playerFooterUI;
        public GameObject mailPanel;
        /// <summary>
        /// 房间队友列表, 每个队友一行(节点名为playerId)
        /// </summary>
        public Transform obj_Team;
        /// <summary>
        /// 匹配选择：玩法格子（选中即匹配该玩法）的模板与开关组，当前英雄技能格子的模板与父节点
        /// </summary>
        public WarSelectRole.WarMatchOrDanSelectItem matchItemSource;
        public ToggleGroup matchGroup;
        public WarSelectRole.WarMatchOrDanSelectSkillItem matchSkillItemSource;
        public Transform matchSkills;

        /// <summary>
        /// 即将开始对战
        /// </summary>
        public bool isPreparedness;
        /// <summary>
        /// These hold screens opened from here. SettingUIWidget doubles as the menu's open or
        /// closed state.
        /// </summary>
        [System.NonSerialized] public GameObject friendUI;
        [System.NonSerialized] public GameObject TeamUIWidget;
        [System.NonSerialized] public GameObject SettingUIWidget;
        [System.NonSerialized] public GameObject TopUIPanel;
        [System.NonSerialized] public GameObject panelRoleFaceSkin;
        [System.NonSerialized] public GameObject Panel_CharacterInformation;

        /// <summary>
        /// Set in Start. It stays null if the panel is destroyed before Start runs, which is why
        /// OnDestroy checks it.
        /// </summary>
        private HomeSystem __homeSystem;

        public static MainPannel Create()
        {
            // Awake runs during Instantiate, so the head bar is already on its own layer when this
            // returns.
            GameObject go = Instantiate(Resources.Load<GameObject>(CommStaticVariable.UI_MainPannel), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.Main_Hierarchy), false);
            return go.GetComponent<MainPannel>();
        }

        private void Awake()
        {
            playerHeadUI.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FourthHierarchy), false);
        }

        private void Start()
        {
            // currentGameState must already be the HomeSystem when Start runs; otherwise the cast
            // gives null and registration throws.
            __homeSystem = GameRoot.instance.currentGameState as HomeSystem;
            __homeSystem.netMsgMap.RegisterEvent((int)G2C_PROTO.NOTIFY_WAR_INFO_RESPONSE, OnNotifyWarInfoResponse);
            __homeSystem.netMsgMap.RegisterEvent(30062, OnOpenMainUIBoxResponse);
            playerTopUI.Init();
            UpdateGold();
            UpdateDiamond();
            playerHeadUI.SetMailNum();
            playerHeadUI.SetChatNum();
            ShowTeam();
            ShowMatchChoice();
            // Unsubscribed in OnDestroy. Without that, the event would keep calling into a
            // destroyed panel.
            LogicSystem.Single.UpdateGamePlayer_Event += __OnUpdateGamePlayer;
        }

        /// <summary>
        /// 匹配选择：每个玩法一格，当前英雄带进战斗的普攻和英雄技
        /// </summary>
        private void ShowMatchChoice()
        {
            WarModeTable modes = GameTableManager.instance.GetTable<WarModeTable>();
            for (int i = 0; i < modes.configs.Count; ++i)
            {
                // Each cell receives its table index i. The click handler maps that index back to
                // the mode id; for example, index 1 matches configs[1].id.
                var cell = WarSelectRole.WarMatchOrDanSelectItem.Create(GameUtils.GameTools.GetResource<Sprite>(modes.configs[i].battleBanner), i, matchItemSource, matchGroup);
                cell.name = "Mode" + modes.configs[i].id;
                cell.transform.SetParent(matchGroup.transform, false);
                cell.clickHandler = index => OnClickMatch(modes.configs[index].id);
            }
            // heroId must parse as an int and exist in the hero table.
            RoleTable.Config hero = GameRoot.instance.gamePlayer.heroManager.GetHeroTableData(int.Parse(GameRoot.instance.gamePlayer.heroId));
            SkillTable skills = GameTableManager.instance.GetTable<SkillTable>();
            // The attack skill always gets position 0 and the hero skill position 1.
            int[] skillIds = { hero.attackSkillId, hero.heroSkillId };
            for (int i = 0; i < skillIds.Length; ++i)
            {
                // indexMap turns a skill id into its position in configs.
                SkillTable.Config skill = skills.configs[skills.indexMap[skillIds[i]]];
                WarSelectRole.WarMatchOrDanSelectSkillItem.Create(matchSkillItemSource, i, skill.groupId, skill.level).transform.SetParent(matchSkills, false);
            }
        }

        /// <summary>
        /// 玩家数据更新(如领取奖励)后刷新金币钻石
        /// </summary>
        private void __OnUpdateGamePlayer()
        {
            UpdateGold();
            UpdateDiamond();
        }

        private void Update()
        {
            // The flag is cleared before the counts refresh. Setters such as
            // PlayerHeadUI.OnClickBackMain raise it, and the red dots update on the next frame.
            if (RedDotModel.Single.IsRefRedDot)
            {
                RedDotModel.Single.IsRefRedDot = false;
                playerHeadUI.SetMailNum();
                playerHeadUI.SetChatNum();
            }
        }

        private void OnDestroy()
        {
            LogicSystem.Single.UpdateGamePlayer_Event -= __OnUpdateGamePlayer;
            if (__homeSystem != null)
            {
                __homeSystem.netMsgMap.UnRegisterMessage((int)G2C_PROTO.NOTIFY_WAR_INFO_RESPONSE, OnNotifyWarInfoResponse);
                __homeSystem.netMsgMap.UnRegisterMessage(30062, OnOpenMainUIBoxResponse);
            }
            // The head bar lives on another layer, so destroying this panel would not remove it
            // otherwise.
            if (playerHeadUI != null)
                Destroy(playerHeadUI.gameObject);
        }

        /// <summary>
        /// 在uiRoot的layer层打开界面(预制体路径resPath), 返回界面节点
        /// </summary>
        public GameObject OpenScreen(string resPath, int layer)
        {
            // layer is a child index of uiRoot, and callers pass the CommStaticVariable layer
            // constants. The false argument keeps the prefab's local layout.
            return Instantiate(Resources.Load<GameObject>(resPath), GameRoot.instance.uiRoot.GetChild(layer), false);
        }

        /// <summary>聊天(ChatUIPanel)</summary>
        public void OnClickChat() { OpenScreen("UI/Chat/ChatUIPanel", CommStaticVariable.PopUp_FirstHierarchy); }
        /// <summary>侧边菜单(HomeSettingUIWidget, 存于SettingUIWidget)</summary>
        public void OnClickMenu()
        {
            // A second click closes the open widget. Once Unity destroys it, the field compares
            // equal to null, so the next click opens a new one.
            if (SettingUIWidget == null)
                SettingUIWidget = OpenScreen("UI/HomeUI/HomeSettingUIWidget", CommStaticVariable.PopUp_FourthHierarchy);
            else
                SettingUIWidget.GetComponent<HomeSettingUIWidget>().OnClickClose();
        }
        /// <summary>好友(FriendUIPanel)</summary>
        public void OnClickFriend() { OpenScreen("UI/Friend/FriendUIPanel", CommStaticVariable.PopUp_FirstHierarchy); }
        /// <summary>头像选择(HeadIconPanel)</summary>
        public void OnClickHeadIcon() { OpenScreen("UI/HomeUI/HeadIconPanel", CommStaticVariable.PopUp_FirstHierarchy); }
        /// <summary>玩家信息(CharacterPannel, 存于Panel_CharacterInformation)</summary>
        public void OnClickCharacter()
        {
            // The background goes on the first layer and the information on the second, so the
            // information draws above it; only the information node is kept.
            OpenScreen("UI/RolePicture/Panel_RoleBg", CommStaticVariable.PopUp_FirstHierarchy);
            Panel_CharacterInformation = OpenScreen("UI/RolePicture/Panel_CharacterInformation", CommStaticVariable.PopUp_SecondHierarchy);
        }
        /// <summary>设置(旧版HomeSettingsUI)</summary>
        public void OnClickSetting()
        {
            // This screen comes from the UINodeSystem and needs an explicit reparent and ShowUI
            // call, unlike the OpenScreen prefabs.
            HomeSettingsUI ui = PFUI.UINodeSystem.instance.CreateUINode<HomeSettingsUI>(HomeSettingsUI.RES_NAME);
            ui.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy), false);
            ui.ShowUI(true);
        }
        /// <summary>天赋(TalentInfoUIPanel)</summary>
        public void OnClickTalent()
        {
            GamePlayer player = GameRoot.instance.gamePlayer;
            // Talents need a room; otherwise language text 131126 is shown.
            if (player.roomMsgInfo == null)
            {
                MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(131126));
                return;
            }
            // HeroMap must contain the current heroId.
            TalentInfoUIPanel.Create().Init(player.heroId, false, player.heroManager.HeroMap[player.heroId].talentList);
        }
        /// <summary>月卡(ActivityMonth)</summary>
        public void OnClickMonthCard() { OpenScreen("UI/Activity/ActivityMonth", CommStaticVariable.PopUp_SecondHierarchy); }
        /// <summary>荣誉之路奖励(HonorRoadReward3CellItem)</summary>
        public void OnClickHonorRoad()
        {
            GamePlayer player = GameRoot.instance.gamePlayer;
            RankTable table = GameTableManager.instance.GetTable<RankTable>();
            for (int i = 0; i < player.myWayList.Count; ++i)
            {
                MyWayMsgInfo info = player.myWayList[i];
                HonorRoadReward3CellItem cell = HonorRoadReward3CellItem.Create();
                cell.name = "HonorRoad" + info.id;
                // Cells are spaced 200 apart starting at -300: index 0 goes to -300, 1 to -100, 2
                // to 100.
                cell.transform.localPosition = new Vector3(i * 200 - 300, 0, 0);
                cell.Init(table.configs[table.indexMap[int.Parse(info.id)]], player.curCup, info);
                // Adding the cells to objs lets the head bar's back button destroy them.
                playerHeadUI.objs.Add(cell.gameObject);
            }
            // The top bar swaps to its back-to-main button while these cells are shown.
            playerHeadUI.panelButton.SetActive(false);
            playerHeadUI.panelBackMain.SetActive(true);
        }
        /// <summary>玩法选择(TaskUIPanel)</summary>
        public void OnClickMode()
        {
            if (GameRoot.instance.gamePlayer.roomMsgInfo == null)
                MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(131126));
            else
                OpenScreen("UI/Playing/TaskUIPanel", CommStaticVariable.PopUp_SecondHierarchy);
        }
        /// <summary>背包(BackPackUIMode)</summary>
        public void OnClickBackPack()
        {
            OpenScreen(CommStaticVariable.UI_TreeRoom + "BackPackUIMode", CommStaticVariable.PopUp_FirstHierarchy);
            // The top bar swaps to its backpack button set; ResetButton restores it.
            playerHeadUI.panelButton.SetActive(false);
            playerHeadUI.panelButton1.SetActive(true);
        }
        /// <summary>任务(QuestUIPanel, 点玩家名打开)</summary>
        public void OnClickTask() { OpenScreen("UI/Quest/QuestUIPanel", CommStaticVariable.PopUp_FirstHierarchy); }
        /// <summary>商城(MallUIPanel)</summary>
        public void OnClickShop() { OpenScreen(CommStaticVariable.UI_Mall + "MallUIPanel", CommStaticVariable.PopUp_FirstHierarchy); }

        /// <summary>
        /// 右侧果实: 用稀有钥匙开宝箱(每个玩家一次)
        /// </summary>
        public void OnClickRareKey()
        {
            // The reply arrives through the 30062 handler registered in Start.
            var request = new OpenMainUIBoxRequest();
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        /// <summary>
        /// 开宝箱的结果: 成功时奖励已随余额变化推送, 像领取邮件一样在奖励界面显示; 否则提示原因
        /// </summary>
        private void OnOpenMainUIBoxResponse(MemoryStream memStream, int length)
        {
            // The loading indicator is cleared whatever the outcome. Only a state that CheckState
            // accepts shows the reward panel.
            GameRoot.instance.DestroyLoading(false);
            if (CommMethod.CheckState(Message.ProtoMsgHeader.GetMsg<OpenMainUIBoxResponse>(memStream, length).state))
                StartCoroutine(CommonUI.CommonRewardPanel.Create().Init(isMoveUp: false).StartShow());
        }

        /// <summary>
        /// 匹配对战(参数为WarModeTable的玩法id), 等待服务器的战斗信息
        /// </summary>
        public void OnClickMatch(int warModeId)
        {
            // isPreparedness stays true until the war notification arrives. The mode id is sent as
            // a string.
            isPreparedness = true;
            var request = new BattleMatchRequest { warModeId = warModeId.ToString() };
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        /// <summary>
        /// 匹配成功: 进入战斗
        /// </summary>
        private void OnNotifyWarInfoResponse(MemoryStream memStream, int length)
        {
            GameRoot.instance.DestroyLoading(false);
            // The parsed notification becomes the parameter of the war state.
            isPreparedness = false;
            GameRoot.instance.SetGameState(GameState.GAME_WAR, Message.ProtoMsgHeader.GetMsg<NotifyWarInfoResponse>(memStream, length));
        }

        public void UpdateGold()
        {
            playerHeadUI.txt_Gold.text = GameRoot.instance.gamePlayer.gold.ToString();
        }

        public void UpdateDiamond()
        {
            playerHeadUI.txt_Gem.text = GameRoot.instance.gamePlayer.diamond.ToString();
        }

        /// <summary>
        /// 关闭其他界面后显示主界面
        /// </summary>
        public void OnOpenMainUI()
        {
            playerFooterUI.MoveShow();
            playerTopUI.MoveShow();
            ResetToggle();
            ResetButton();
        }

        /// <summary>
        /// 下方按钮栏的页签回到未选中
        /// </summary>
        public void ResetToggle()
        {
            // Passing true includes toggles on inactive objects, so hidden tabs are reset as well.
            foreach (Toggle toggle in playerFooterUI.GetComponentsInChildren<Toggle>(true))
                toggle.isOn = false;
        }

        /// <summary>
        /// 顶栏按钮回到主界面状态
        /// </summary>
        public void ResetButton()
        {
            playerHeadUI.panelButton.SetActive(true);
            playerHeadUI.panelButton1.SetActive(false);
            playerHeadUI.panelSkin.SetActive(false);
            playerHeadUI.panelBackMain.SetActive(false);
        }

        public void CloseFriendUi()
        {
            if (friendUI != null)
                Destroy(friendUI);
            // The field is cleared even when the object is already gone, so a later check sees no
            // friend screen.
            friendUI = null;
        }

        /// <summary>
        /// 房间人数(不在房间为0)
        /// </summary>
        public int GetPlayerNum()
        {
            var roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
            return roomMsgInfo == null ? 0 : roomMsgInfo.playerInfos.Count;
        }

        /// <summary>
        /// 显示房间队友
        /// </summary>
        public void ShowTeam()
        {
            // Old rows are detached right away, so Find in KickOutShow cannot match a row that has
            // not yet been destroyed.
            HomeCommMethod.DestroyInObj(obj_Team.gameObject);
            var roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
            if (roomMsgInfo == null)
                return;
            foreach (var player in roomMsgInfo.playerInfos)
            {
                // Each row is named by playerId, which lets KickOutShow find it.
                GameObject row = new GameObject(player.playerId);
                row.transform.SetParent(obj_Team, false);
                row.AddComponent<Text>().text = player.name;
                // The id is copied to a local so that each button's lambda captures its own
                // player.
                string playerId = player.playerId;
                // The local player's row gets no button, so you cannot open the teammate window on
                // yourself.
                if (playerId != GameRoot.instance.gamePlayer.playerId)
                    row.AddComponent<Button>().onClick.AddListener(() => __OnClickTeammate(playerId, row));
            }
        }

        /// <summary>
        /// 点击队友: 弹出队友窗口(踢出, 信息, 加好友)
        /// </summary>
        void __OnClickTeammate(string playerId, GameObject row)
        {
            GameObject window = OpenScreen("UI/Friend/TeammateClickUIWindow", CommStaticVariable.PopUp_SecondHierarchy);
            // The row's local position is passed to the window, which places itself from it.
            window.GetComponent<TeammateClickUIWindow>().Init(playerId, row.transform.localPosition);
        }

        /// <summary>
        /// 队友被踢出房间: 移除其显示
        /// </summary>
        public void KickOutShow(string playerId)
        {
            // Find searches only the direct children by name. An id with no row is ignored.
            Transform row = obj_Team.Find(playerId);
            if (row != null)
                Destroy(row.gameObject);
        }
    }
}
