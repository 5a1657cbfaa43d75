/*
 * Client network mode for a two-camp match that always runs a BossGameMode. OnPrcessMsg turns the
 * server's war-info response into per-camp team data and one combined player list, and
 * OnInitComplete connects to the war server. StartLoad and OnStartLoadMap create the match UI, and
 * OnClientStartGame wires role and game-mode events to it. Death and relive events switch the dead
 * panel, hero select and camera target, while boss start and boss death add and remove tip effects
 * on players. At game end it sends per-player stats and damage ranks to the server in a war-result
 * message, and Destroy removes every UI object it created before calling the base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using War.GameMode;
using Common;
using System;
using War.UI;
using DG.Tweening;
using War.Ball;
using Utils;

namespace War.ClientMode
{
    /// <summary>
    /// GetGameMode always creates a BossGameMode, and the handlers below rely on that when they
    /// cast gameMode to BossGameMode directly.
    /// </summary>
    public class FlagWarMode : WarNetMode
    {
        private FlagMainInfo2 __mainInfoUI;
        private WarTinyButtonUI __tinyButtonUI;
        private PlayerDeadUI __playerDeadUI;
        private DoubleScoreUILogic __doubleScoreUILogic;
        private WarEventShowUI __eventShowUI;
        /// <summary>
        /// Effects bound to players when a boss starts; OnBossDead and Destroy destroy them and
        /// clear the list.
        /// </summary>
        private List<Actor.Impl.EffectNode> __doubleScoreTips;
        private KillAnimationLogic __killAnimationUILogic;
        private DragPannelUI __deadDragPannelUI;

        public FlagWarMode(int modeConfigIndex, int modeMapIndex) : base(modeConfigIndex, modeMapIndex)
        {
            // Created here so that OnBossStart can add to it without a null check.
            __doubleScoreTips = new List<Actor.Impl.EffectNode>();
        }

        protected override void OnPrcessMsg(WarGameMode.ModeData modeData, com.storm.message.pvp.NotifyWarInfoResponse msg)
        {
            // There are always two camps: msg.groupInfos1 becomes camp 0 and msg.groupInfos2
            // becomes camp 1.
            modeData.teamCamps = new WarGameMode.TeamInfo[2];
            List<WarGameMode.UserInfo> userDatas = new List<WarGameMode.UserInfo>();
            List<WarGameMode.UserInfo> robotDatas = new List<WarGameMode.UserInfo>();
            Table.RoleTable roleTableData = Table.GameTableManager.instance.GetTable<Table.RoleTable>();
            Table.SkinShop skinTable = Table.GameTableManager.instance.GetTable<Table.SkinShop>();
            // Snapshot of the local player's level and exp, taken at the moment the war info is
            // processed.
            modeData.playerOldLv = GameRoot.instance.gamePlayer.level;
            modeData.playerOldExp = GameRoot.instance.gamePlayer.exp;
            for (int c = 0; c < 2; ++c)
            {
                var t = modeData.teamCamps[c]  =  new WarGameMode.TeamInfo();
                var groupInfo = c == 0 ? msg.groupInfos1 : msg.groupInfos2;
                // Two skill group ids per member: member i uses slots 2i and 2i+1. For example, 3
                // members give a length of 6, and member 1 fills slots 2 and 3.
                t.teamSkillGroupIdArray = new int[groupInfo.memberInfos.Count << 1];
                int count = groupInfo.memberInfos.Count;
                t.teamPlayerIndices = new int[count];
                for (int i = 0; i < count; ++i)
                {
                    WarGameMode.UserInfo ui = new WarGameMode.UserInfo();
                    var member = groupInfo.memberInfos[i];
                    var heroInfo = member.heroInfo;
                    ui.level = member.level;
                    ui.heroId = heroInfo.heroId;
                    // Hero id and skin arrive as strings and are parsed to ints before the table
                    // lookup, so int.Parse throws on a non-numeric id.
                    ui.configIndex = roleTableData.indexMap[int.Parse(heroInfo.heroId)];
                    ui.skinConfigIndex = skinTable.indexMap[int.Parse(heroInfo.skin)];
                    ui.titleLevel = heroInfo.level;
                    ui.talentList = heroInfo.talentList;
                    ui.camp = c;
                    ui.playerId = member.playerId;
                    ui.picture = member.head;
                    ui.playerName = member.name;
                    ui.photoFrame = member.photoFrame;
                    ui.robort = member.robot;
                    ui.sid = member.uid;
                    ui.friendType = member.friendType;
                    ui.cup = member.heroInfo.cup;
                    // Requires at least two skill entries per member; the first two become the
                    // member's two skill groups.
                    ui.skillGroup0 = int.Parse(member.skillInfos[0].groupId);
                    ui.skillGroup1 = int.Parse(member.skillInfos[1].groupId);
                    t.teamSkillGroupIdArray[i << 1] = ui.skillGroup0;
                    t.teamSkillGroupIdArray[(i << 1) + 1] = ui.skillGroup1;
                    int size = member.skillInfos.Count;
                    ui.skillGroupLevelMap = new System.Collections.Generic.Dictionary<int, int>();
                    // Dictionary.Add throws if a member lists the same skill group id twice.
                    for (int j = 0; j < size; ++j)
                        ui.skillGroupLevelMap.Add(int.Parse(member.skillInfos[j].groupId), member.skillInfos[j].level);

                    if (member.playerId == GameRoot.instance.gamePlayer.playerId)
                    {
                        GameRoot.instance.gamePlayer.warRoleSid = member.uid;
                        // For a non-robot local player, the count of humans seen so far equals the
                        // final index in totalUserInfo, because robots are appended only after
                        // every human.
                        GameRoot.instance.gamePlayer.warRoleIndex = userDatas.Count;
                        GameRoot.instance.gamePlayer.warCamp = c;
                    }

                    // Robots are held back so that humans come first in the combined list.
                    if (ui.robort) robotDatas.Add(ui);
                    else userDatas.Add(ui);
                }
            }
            // Final order is all humans in camp order, then all robots in camp order. For example,
            // camp 0 [H1, R1] and camp 1 [H2] give [H1, H2, R1].
            userDatas.AddRange(robotDatas);
            for (int c = 0; c < 2; ++c)
            {
                var t = modeData.teamCamps[c];
                var groupInfo = c == 0 ? msg.groupInfos1 : msg.groupInfos2;
                int count = groupInfo.memberInfos.Count;
                for (int i = 0; i < count; ++i)
                {
                    // Maps each camp slot to its index in the combined list by playerId. In the
                    // example above, camp 0 gets [0, 2] and camp 1 gets [1]. The first match wins,
                    // and a slot with no match keeps the array default of 0.
                    for (int j = 0; j < userDatas.Count; ++j) {
                        if (userDatas[j].playerId == groupInfo.memberInfos[i].playerId) {
                            t.teamPlayerIndices[i] = j;
                            break;
                        }
                    }
                }
            }
            // OnGameEndHandler treats position i here as the same player as
            // GetWarPlayerByIndex(i), killSystem.playerNodes[i] and playersScore[i].
            modeData.totalUserInfo = userDatas.ToArray();
        }

        protected override void OnInitComplete(com.storm.message.pvp.NotifyWarInfoResponse msg)
        {
            // Uses the war server address carried in the same response that OnPrcessMsg consumed.
            ConnectWarServer(msg.ip, msg.port);
        }

        protected unsafe override void OnConnectSuccessful()
        {
            base.OnConnectSuccessful();
            // Adds the loading-progress handler after the base registration has run.
            msgFunMap.RegisterEvent(SMessage.SMessageType.SCMSG_LOAD_WAR_PROGRESS, OnLoadingProgress);
        }

        /// <summary>
        /// The dead panel and double-score logic are created before the base load runs, and the
        /// rest after it finishes. FlagMainInfo2 needs the local camp that OnPrcessMsg stored in
        /// warCamp.
        /// </summary>
        protected override IEnumerator StartLoad()
        {
            __playerDeadUI = PlayerDeadUI.Create();
            __playerDeadUI.gameObject.SetActive(false);
            __doubleScoreUILogic = DoubleScoreUILogic.Create();
            yield return base.StartLoad();
            __mainInfoUI = FlagMainInfo2.Create(GameRoot.instance.gamePlayer.warCamp);
            __tinyButtonUI = WarTinyButtonUI.Create();
            __eventShowUI = WarEventShowUI.Create();
            __deadDragPannelUI = DragPannelUI.Create();
            __deadDragPannelUI.gameObject.SetActive(false);
            __tinyButtonUI.Init(connector);
        }

        protected unsafe override void OnStartLoadMap(byte* bytes, int length)
        {
            // Created when map loading starts; OnClientStartGame later calls OnInit on it with the
            // local camp.
            __killAnimationUILogic = new KillAnimationLogic();
            base.OnStartLoadMap(bytes,length);
        }

        private unsafe void OnLoadingProgress(byte* bytes, int length)
        {
            // Reinterprets the raw buffer as the progress struct. Progress is scaled by 0.01, so
            // 75 becomes 0.75. The message is ignored once the loading UI is gone.
            SMessage.SC2SLoadingProgress* loadingMsg = (SMessage.SC2SLoadingProgress*)bytes;
            if (__loadingUI != null) __loadingUI.OnRoleLoadProgress(loadingMsg->playerSid, loadingMsg->loadingProgress * 0.01f);
        }

        /// <summary>
        /// Showing always creates a new role-select UI with keepTime as its duration. Hiding looks
        /// up an existing one and hides it only if it is shown.
        /// </summary>
        private void ShowHeroSelectUI(bool isShow, float keepTime)
        {
            if (isShow) FlagWarRoleSelectUI.Create(keepTime);
            else
            {
                var heroSelectUI = PFUI.UINodeSystem.instance.GetUINode<FlagWarRoleSelectUI>();
                if (heroSelectUI != null && heroSelectUI.isShow) heroSelectUI.ShowUI(false);
            }
        }

        /// <summary>
        /// On relive the dead panel, drag panel and role select close, and the camera follows the
        /// role again, aimed at half the role's height.
        /// </summary>
        private void OnClientPlayerRelive(WarRole warRole)
        {
            __playerDeadUI.gameObject.SetActive(false);
            __deadDragPannelUI.gameObject.SetActive(false);
            ShowHeroSelectUI(false, 0f);
            var cameraController = Camera.main.GetComponent<Common.RoleCameraController>();
            cameraController.SetLookTarget(clientPlayer.roleActor.GetRoleTransform(), clientPlayer.roleHeight * 0.5f);
        }

        private void OnDeadRoleElapse(int roleIndex, FFloat lastTime)
        {
            // Only the local player's remaining relive time is shown, rounded.
            if (roleIndex == clientPlayer.index)
                __playerDeadUI.OnRoleReliveTimeChanged(lastTime.toRoundFloat());
        }

        /// <summary>
        /// On death the dead panel starts from the full playerReliveTime in bossConfig, and role
        /// select opens for the same duration. The camera gets a null look target while the drag
        /// panel is shown.
        /// </summary>
        private void OnClientPlayerDead(WarRole warRole)
        {
            __playerDeadUI.gameObject.SetActive(true);
            __playerDeadUI.OnRoleReliveTimeChanged(((BossGameMode)gameMode).bossConfig.playerReliveTime);
            ShowHeroSelectUI(true, ((BossGameMode)gameMode).bossConfig.playerReliveTime);
            var cameraController = Camera.main.GetComponent<RoleCameraController>();
            cameraController.SetLookTarget(null, 0F);
            __deadDragPannelUI.gameObject.SetActive(true);
        }

        /// <summary>
        /// Loads the tip prefab once, then binds one effect to every war player whose camp differs
        /// from the camp argument.
        /// </summary>
        private void OnBossStart(int roleIndex, int camp)
        {
            int i;
            int count = gameMode.mainLogic.warPlayerIndices.Length;
            var mode = (BossGameMode)gameMode;
            var bitePrefab = GameUtils.GameTools.GetResource<GameObject>(mode.bossConfig.doubleScoreTipUrl);
            for (i = 0; i < count; ++i)
            {
                var player = gameMode.mainLogic.GetWarPlayerByIndex(i);
                if (player.camp == camp) continue;
                Actor.Impl.EffectNode effect = new Actor.Impl.EffectNode();
                effect.StartBind(bitePrefab, player.roleActor, mode.bossConfig.doubleScoreTipBindName);
                __doubleScoreTips.Add(effect);
            }
        }

        /// <summary>
        /// Destroys every tip effect and empties the list, so a later boss start begins from none.
        /// </summary>
        private void OnBossDead(int roleIndex)
        {
            int i;
            int count = __doubleScoreTips.Count;
            for (i = 0; i < count; ++i) __doubleScoreTips[i].Destroy();
            __doubleScoreTips.Clear();
        }

        /// <summary>
        /// Fills the two lists with player indices ordered from highest to lowest useful damage and
        /// borne damage; OnGameEndHandler turns positions in these lists into ranks.
        /// </summary>
        private void ComputeDamageAndBearDamageRank(List<int> damagePlayerIndexMap, List<int> bearDamagePlayerIndexMap)
        {
            // SortedDictionary keeps damage values in ascending key order; players with equal
            // damage share one list in index order.
            SortedDictionary<int, List<int>> playerIndexMapDamage  =  new SortedDictionary<int, List<int>>();
            SortedDictionary<int, List<int>> playerIndexMapBeDamage = new SortedDictionary<int, List<int>>();
            BossGameMode mode = GameWarSystem.GetWarSystem().clientMode.gameMode as BossGameMode;
            Table.ConstantTable.Config table = Table.GameTableManager.instance.GetTable<Table.ConstantTable>().constantConfig;
            // Ranks cover totalUserInfo.Length players, read through GetWarPlayerByIndex with the
            // same index.
            int count = mode.modeData.totalUserInfo.Length;
            for (int i = 0; i < count; ++i)
            {
                int damage = mode.mainLogic.GetWarPlayerByIndex(i).currentUsefulDamage;
                int bedamage = mode.mainLogic.GetWarPlayerByIndex(i).currentBearDamage;
                List<int> indexMapList;
                if (playerIndexMapDamage.ContainsKey(damage))
                {
                    indexMapList = playerIndexMapDamage[damage];
                    indexMapList.Add(i);
                }
                else
                {
                    indexMapList = new List<int>();
                    indexMapList.Add(i);
                    playerIndexMapDamage.Add(damage, indexMapList);
                }

                if (playerIndexMapBeDamage.ContainsKey(bedamage))
                {
                    indexMapList = playerIndexMapBeDamage[bedamage];
                    indexMapList.Add(i);
                }
                else
                {
                    indexMapList = new List<int>();
                    indexMapList.Add(i);
                    playerIndexMapBeDamage.Add(bedamage, indexMapList);
                }
            }

            // 以下两个循环先把damage从低到高的playerindex和bedamage从低到高的playerindex都按照顺序加入两个list
            // 然后把这两个list逆序得到damage从高到低的playerindex和bedamage从高到低的playerindex的rank index
            SortedDictionary<int, List<int>>.Enumerator enumerator;
            enumerator = playerIndexMapDamage.GetEnumerator();
            while (enumerator.MoveNext())
            {
                count = enumerator.Current.Value.Count;
                for (int i = 0; i < count; ++i)
                {
                    damagePlayerIndexMap.Add(enumerator.Current.Value[i]);
                }
            }
            // Reversing also reverses ties. Damages [50, 80, 50] give ascending [0, 2, 1] and
            // reversed [1, 2, 0], so player 2 ranks above player 0.
            damagePlayerIndexMap.Reverse();

            enumerator = playerIndexMapBeDamage.GetEnumerator();
            while (enumerator.MoveNext())
            {
                count = enumerator.Current.Value.Count;
                for (int i = 0; i < count; ++i)
                {
                    bearDamagePlayerIndexMap.Add(enumerator.Current.Value[i]);
                }
            }
            bearDamagePlayerIndexMap.Reverse();
        }

        // 上报战斗结果到world服务器
        private void OnGameEndHandler(int winCamp)
        {
            // Turns UI input off and hides the drag panel before the result is reported.
            isUIEnable = false;
            __deadDragPannelUI.gameObject.SetActive(false);
            BossGameMode mode = this.gameMode as BossGameMode;
            
            com.storm.message.pvp.WCBattleFinishRequest message = new com.storm.message.pvp.WCBattleFinishRequest();
            // The reported type is the id of this mode's row in WarModeTable.
            message.type = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[gameMode.configIndex].id;
            message.roomId = roomId;
            message.pvpRoomId = pvpRoomId;
            message.time = mode.currentTime.toInt();
            message.groupInfo1 = new com.storm.message.pvp.WCBattleFinishGroupInfo();
            message.groupInfo2 = new com.storm.message.pvp.WCBattleFinishGroupInfo();
            message.groupInfo1.teamScore = mode.teamScore[0];
            message.groupInfo2.teamScore = mode.teamScore[1];
            // winCamp 0 or 1 picks the winner; any other value reports a draw for both groups.
            if (winCamp == 0)
            {
                message.groupInfo1.winState = (int)PBMessage.BATTLE_RES.WIN;
                message.groupInfo2.winState = (int)PBMessage.BATTLE_RES.LOST;
            }
            else if (winCamp == 1)
            {
                message.groupInfo1.winState = (int)PBMessage.BATTLE_RES.LOST;
                message.groupInfo2.winState = (int)PBMessage.BATTLE_RES.WIN;
            }
            else
            {
                message.groupInfo1.winState = (int)PBMessage.BATTLE_RES.FLAT;
                message.groupInfo2.winState = (int)PBMessage.BATTLE_RES.FLAT;
            }

            var userInfos = mode.modeData.totalUserInfo;
            List<int> damagePlayerIndexMap = new List<int>();
            List<int> beDamagePlayerIndexMap = new List<int>();
            ComputeDamageAndBearDamageRank(damagePlayerIndexMap, beDamagePlayerIndexMap);
            // With no user infos, no player entries are added.
            int count = userInfos != null? userInfos.Length: 0;
            for (int i = 0; i < count; ++i)
            {
                var playerInfo = new com.storm.message.pvp.WCBattleFinishPlayerInfo();
                playerInfo.playerId = userInfos[i].playerId;
                // Index i addresses the kill system, the score array and the war player, so all of
                // them must follow the totalUserInfo order.
                playerInfo.killNum = mode.killSystem.playerNodes[i].playerKillNum;
                playerInfo.deathNum = mode.killSystem.playerNodes[i].deadNum;
                playerInfo.assistNum = mode.killSystem.playerNodes[i].playerAssisNum;
                playerInfo.maxMultiKill = mode.killSystem.playerNodes[i].maxContinuousKillNum;
                playerInfo.score = mode.playersScore[i];
                WarPlayer player = gameMode.mainLogic.GetWarPlayerByIndex(i);
                playerInfo.damage = player.currentUsefulDamage;
                playerInfo.bearDamage = player.currentBearDamage;
                // Ranks are 1-based: index 0 in the list is rank 1, and an absent player gives
                // IndexOf -1, which reports rank 0.
                playerInfo.bearDamageRank = beDamagePlayerIndexMap.IndexOf(i) + 1;
                playerInfo.damageRank = damagePlayerIndexMap.IndexOf(i) + 1;
                
                // Camp 0 players go to group 1 and all others to group 2, matching the groupInfos1
                // and groupInfos2 split in OnPrcessMsg.
                if (player.camp == 0) message.groupInfo1.playerInfos.Add(playerInfo);
                else message.groupInfo2.playerInfos.Add(playerInfo);
            }

            unsafe
            {
                ushort dataLength = 0;
                // Serializes the protobuf request behind a message header; dataLength returns the
                // encoded size.
                byte[] resultBytes = Message.ProtoMsgHeader.WriteMsg((int)message.cmd, -1, message, out dataLength);
                // The buffer is pinned because scMsg stores the raw pointer, so the send must
                // happen inside this fixed block.
                fixed (byte* pBuffer = resultBytes)
                {
                    // Wraps the encoded request with the local role sid, the main logic's hash
                    // value and the winning camp.
                    SMessage.SC2SWarResult scMsg = new SMessage.SC2SWarResult((ushort)GameRoot.instance.gamePlayer.warRoleSid, gameMode.mainLogic.hashValue, (byte)winCamp, dataLength, pBuffer);
                    connector.Send((byte*)&scMsg, scMsg.GetSize());
                }
            }
            // Handlers are detached after the report is sent, so later game-end or boss events no
            // longer reach this object.
            mode.gameEndHandler -= OnGameEndHandler;
            mode.bossStartHandler -= OnBossStart;
            mode.bossDeadHandler -= OnBossDead;
        }
        

        /// <summary>
        /// Subscribes only after base.OnClientStartGame has run, and uses clientPlayer and gameMode
        /// from that point on.
        /// </summary>
        public override void OnClientStartGame(uint randomSeed)
        {
            base.OnClientStartGame(randomSeed);
            AsyncSource.IsAsyncLoad = false;
            clientPlayer.roleDeadHandler += OnClientPlayerDead;
            clientPlayer.roleReliveHandler += OnClientPlayerRelive;
            BossGameMode mode = (BossGameMode)gameMode;
            mode.gameEndHandler += OnGameEndHandler;
            mode.deadRoleElapseHandler += OnDeadRoleElapse;
            mode.bossStartHandler += OnBossStart;
            mode.bossDeadHandler += OnBossDead;
            __mainInfoUI.OnInit();
            __eventShowUI.Init(gameMode);
            // Kill animation logic is set up with the local player's camp and the mode's main
            // logic and kill system.
            __killAnimationUILogic.OnInit(clientPlayer.camp, gameMode.mainLogic, gameMode.killSystem);
            __doubleScoreUILogic.Init((BossGameMode)gameMode);
        }

        protected override WarGameMode GetGameMode(WarGameMode.ModeData modeData)
        {
            // Every cast to BossGameMode in this class depends on this factory.
            return new BossGameMode(modeData);
        }

        /// <summary>
        /// Each UI object held in a field is destroyed only if non-null and the field is then
        /// cleared, so a second call skips it. Role select and team info are found through
        /// UINodeSystem instead.
        /// </summary>
        public override void Destroy()
        {
            if (__mainInfoUI != null)
            {
                UnityEngine.Object.Destroy(__mainInfoUI.gameObject);
                __mainInfoUI = null;
            }
            
            if (__tinyButtonUI != null)
            {
                UnityEngine.Object.Destroy(__tinyButtonUI.gameObject);
                __tinyButtonUI = null;
            }

            if (__eventShowUI != null)
            {
                UnityEngine.Object.Destroy(__eventShowUI.gameObject);
                __eventShowUI = null;
            }
            
            var heroEntry = PFUI.UINodeSystem.instance.GetUINode<FlagWarRoleSelectUI>();
            if (heroEntry != null) heroEntry.Destroy();
            var heroInfo = PFUI.UINodeSystem.instance.GetUINode<TeamInfoUI>();
            if (heroInfo != null) heroInfo.Destroy();
            
            int i;
            int count = __doubleScoreTips == null ? 0 : __doubleScoreTips.Count;
            for (i = 0; i < count; ++i) __doubleScoreTips[i].Destroy();
            // Tip effects are destroyed before the list is emptied, as in OnBossDead.
            __doubleScoreTips.Clear();
            if (__playerDeadUI != null)
            {
                UnityEngine.Object.Destroy(__playerDeadUI.gameObject);
                __playerDeadUI = null;
            }

            if (__doubleScoreUILogic != null)
            {
                UnityEngine.Object.Destroy(__doubleScoreUILogic.gameObject);
                __doubleScoreUILogic = null;
            }

            if(__killAnimationUILogic != null)
            {
                __killAnimationUILogic.Destroy();
                __killAnimationUILogic = null;
            }

            if(__deadDragPannelUI != null)
            {
                UnityEngine.Object.Destroy(__deadDragPannelUI.gameObject);
                __deadDragPannelUI = null;
            }
            // The base is destroyed last, after this mode's own UI and effects.
            base.Destroy();
        }
    }
}
