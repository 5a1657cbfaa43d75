/*
 * Runs the client side of a two-camp match: it turns the server's war-info message into the match
 * roster, connects to the war server, builds the in-match UI, follows the local player's death and
 * relive, and reports the result when the match ends. OnPrcessMsg fills modeData, and
 * OnInitComplete then connects to the address in that message. StartLoad and OnStartLoadMap create
 * the UI objects and the kill-animation logic, which OnClientStartGame then initializes and wires
 * to role and mode events, so those must run first or OnClientStartGame dereferences null fields.
 * OnGameEndHandler packs the final statistics into a request and sends it to the war server, and
 * Destroy releases every UI object it created.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SMessage;

using PBMessage;
using com.storm.message.pvp;
using Common;
using War.UI;
using Utils;

namespace War.ClientMode
{
    public abstract class AbstractCommonClientMode : WarNetMode
    {
        FlagMainInfo2 __mainInfoUI = null;
        WarTinyButtonUI __tinyButtonUI = null;
        PlayerDeadUI __playerDeadUI = null;
        WarEventShowUI __eventShowUI = null;
        KillAnimationLogic __killAnimationUILogic = null;
        DragPannelUI __deadDragPannelUI = null;

        public AbstractCommonClientMode(int modeConfigIndex, int modeMapIndex) : base(modeConfigIndex, modeMapIndex)
        {
        }
        /// <summary>
        /// Casts gameMode with "as", so this returns null when the mode is not an
        /// AbstractCommonMode; every caller here dereferences the result directly.
        /// </summary>
        public War.GameMode.AbstractCommonMode GetMode()
        {
            return gameMode as War.GameMode.AbstractCommonMode;
        }
        public override void OnClientStartGame(uint randomSeed)
        {
            base.OnClientStartGame(randomSeed);
            // Death and relive of the local role toggle the dead UI and the camera; the mode's end
            // and relive-countdown events drive the result report and the countdown display.
            clientPlayer.roleDeadHandler += OnClientPlayerDead;
            clientPlayer.roleReliveHandler += OnClientPlayerRelive;
            GetMode().gameEndHandler += OnGameEndHandler;
            GetMode().deadRoleElapseHandler += OnDeadRoleElapse;
            

            __eventShowUI.Init(gameMode);
            __killAnimationUILogic.OnInit(clientPlayer.camp, gameMode.mainLogic, gameMode.killSystem);
        }

        /// <summary>
        /// Hides the death screen and drag panel, then points the camera back at the role, aiming
        /// at half the role's height.
        /// </summary>
        void OnClientPlayerRelive(WarRole warRole)
        {
            __playerDeadUI.gameObject.SetActive(false);
            __deadDragPannelUI.gameObject.SetActive(false);

            var cameraLogic = Camera.main.GetComponent<RoleCameraController>();
            cameraLogic.SetLookTarget(clientPlayer.roleActor.GetRoleTransform(), clientPlayer.roleHeight * 0.5f);
        }
        /// <summary>
        /// Raised for every dead role; only the local player's index updates the countdown, rounded
        /// from the fixed-point remaining time.
        /// </summary>
        void OnDeadRoleElapse(int roleIndex, FFloat lastTime)
        {
            if (roleIndex == clientPlayer.index)
                __playerDeadUI.OnRoleReliveTimeChanged(lastTime.toRoundFloat());
        }
        /// <summary>
        /// Starts the countdown at the full configured relive time, before any OnDeadRoleElapse
        /// tick arrives, and clears the camera target so it stops following the dead role.
        /// </summary>
        void OnClientPlayerDead(WarRole warRole)
        {
            __playerDeadUI.gameObject.SetActive(true);
            __playerDeadUI.OnRoleReliveTimeChanged(GetMode().GetConfig().playerReliveTime);
            var cameraLogic = Camera.main.GetComponent<RoleCameraController>();
            cameraLogic.SetLookTarget(null, 0);

            __deadDragPannelUI.gameObject.SetActive(true);
        }

        /// <summary>
        /// Team slot 0 is always groupInfos1 and slot 1 is groupInfos2, and a member's camp is that
        /// slot. Humans are listed before robots in totalUserInfo, and teamPlayerIndices maps each
        /// member's position in its group to its index there. Example: group1 holds human A then
        /// robot R, group2 holds human B; the humans list is [A, B], robots [R], merged [A, B, R],
        /// so team 0 gets indices [0, 2] and team 1 gets [1].
        /// </summary>
        protected override void OnPrcessMsg(War.GameMode.WarGameMode.ModeData modeData, NotifyWarInfoResponse msg)
        {
            modeData.teamCamps = new War.GameMode.WarGameMode.TeamInfo[2];
            List<War.GameMode.WarGameMode.UserInfo> tUserInfoList = new List<War.GameMode.WarGameMode.UserInfo>();
            List<War.GameMode.WarGameMode.UserInfo> tRobortUserInfoList = new List<War.GameMode.WarGameMode.UserInfo>();
            var roleTable = Table.GameTableManager.instance.GetTable<Table.RoleTable>();
            var skinTable = Table.GameTableManager.instance.GetTable<Table.SkinShop>();

            modeData.playerOldLv = GameRoot.instance.gamePlayer.level;
            modeData.playerOldExp = GameRoot.instance.gamePlayer.exp;

            for (int i = 0; i < 2; i++)
            {
                var teamConfig = modeData.teamCamps[i] = new War.GameMode.WarGameMode.TeamInfo();
                var teamInfo = i == 0 ? msg.groupInfos1 : msg.groupInfos2;
                // Two skill-group slots per member, at j*2 and j*2+1.
                teamConfig.teamSkillGroupIdArray = new int[teamInfo.memberInfos.Count * 2];

                int membersCount = teamInfo.memberInfos.Count;
                teamConfig.teamPlayerIndices = new int[membersCount];
                for (int j = 0; j < membersCount; j++)
                {
                    var memberConfig = new War.GameMode.WarGameMode.UserInfo();
                    var memberInfo = teamInfo.memberInfos[j];
                    com.storm.message.MemberHeroMsgInfo heroInfo = memberInfo.heroInfo;
                    memberConfig.level = memberInfo.level;
                    memberConfig.heroId = heroInfo.heroId;
                    // The hero and skin ids must parse as integers and exist in the table index
                    // maps, or parsing and lookup throw.
                    memberConfig.configIndex = roleTable.indexMap[int.Parse(heroInfo.heroId)];
                    memberConfig.skinConfigIndex = skinTable.indexMap[int.Parse(heroInfo.skin)];
                    memberConfig.titleLevel = heroInfo.level;
                    memberConfig.talentList = heroInfo.talentList;
                    memberConfig.camp = i;
                    memberConfig.playerId = memberInfo.playerId;
                    memberConfig.picture = memberInfo.head;
                    memberConfig.playerName = memberInfo.name;
                    memberConfig.photoFrame = memberInfo.photoFrame;
                    memberConfig.robort = memberInfo.robot;
                    memberConfig.sid = memberInfo.uid;
                    memberConfig.friendType = memberInfo.friendType;
                    memberConfig.cup = memberInfo.heroInfo.cup;

                    // Every member needs at least two skill entries; only the first two fill the
                    // fixed slots, while all of them go into the level map below.
                    memberConfig.skillGroup0 = int.Parse(memberInfo.skillInfos[0].groupId);
                    memberConfig.skillGroup1 = int.Parse(memberInfo.skillInfos[1].groupId);
                    teamConfig.teamSkillGroupIdArray[j * 2] = memberConfig.skillGroup0;
                    teamConfig.teamSkillGroupIdArray[j * 2 + 1] = memberConfig.skillGroup1;

                    int skillInfoCount = memberInfo.skillInfos.Count;
                    memberConfig.skillGroupLevelMap = new Dictionary<int, int>();
                    for (int k = 0; k < skillInfoCount; k++)
                        memberConfig.skillGroupLevelMap.Add(int.Parse(memberInfo.skillInfos[k].groupId), memberInfo.skillInfos[k].level);

                    if (memberInfo.playerId == GameRoot.instance.gamePlayer.playerId)
                    {
                        GameRoot.instance.gamePlayer.warRoleSid = memberInfo.uid;
                        // Humans are placed first in the merged list, so the number of humans
                        // added so far is the local player's final index in totalUserInfo.
                        GameRoot.instance.gamePlayer.warRoleIndex = tUserInfoList.Count;
                        GameRoot.instance.gamePlayer.warCamp = i;
                    }
                    if (memberConfig.robort)
                        tRobortUserInfoList.Add(memberConfig);
                    else
                        tUserInfoList.Add(memberConfig);
                }
            }
            // Robots are appended after every human from both teams.
            tUserInfoList.AddRange(tRobortUserInfoList);

            for (int i = 0; i < 2; i++)
            {
                var teamConfig = modeData.teamCamps[i];
                var teamInfo = i == 0 ? msg.groupInfos1 : msg.groupInfos2;

                int membersCount = teamInfo.memberInfos.Count;
                for (int j = 0; j < membersCount; j++)
                {
                    // Linear search by playerId; the first match wins, and a member with no match
                    // keeps index 0.
                    for (int k = 0; k < tUserInfoList.Count; k++)
                    {
                        if (tUserInfoList[k].playerId == teamInfo.memberInfos[j].playerId)
                        {
                            teamConfig.teamPlayerIndices[j] = k;
                            break;
                        }
                    }
                }
            }

            modeData.totalUserInfo = tUserInfoList.ToArray();
        }
        protected override void OnInitComplete(NotifyWarInfoResponse msg)
        {
            // The war server address comes from the same message used to build the roster.
            ConnectWarServer(msg.ip, msg.port);
        }
        unsafe protected override void OnConnectSuccessful()
        {
            base.OnConnectSuccessful();
            // Loading progress of other players arrives only after the connection is up.
            msgFunMap.RegisterEvent(SMessageType.SCMSG_LOAD_WAR_PROGRESS, OnLoadingProgress);
        }

        protected override IEnumerator StartLoad()
        {
            // The dead UI is created before the base load runs; the remaining UI is created after
            // it completes.
            __playerDeadUI = PlayerDeadUI.Create();
            __playerDeadUI.gameObject.SetActive(false);

            yield return base.StartLoad();

            __tinyButtonUI = WarTinyButtonUI.Create();
            __eventShowUI = WarEventShowUI.Create();
            __deadDragPannelUI = DragPannelUI.Create();

            __deadDragPannelUI.gameObject.SetActive(false);

            // The tiny-button UI gets the live connector.
            __tinyButtonUI.Init(connector);
        }

        unsafe protected override void OnStartLoadMap(byte* bytes, int length)
        {
            // A fresh kill-animation object is created on each map load, before the base class
            // handles the map bytes.
            __killAnimationUILogic = new KillAnimationLogic();
            base.OnStartLoadMap(bytes, length);
        }
        unsafe void OnLoadingProgress(byte* bytes, int length)
        {
            // The raw message bytes are read in place as the struct; progress is scaled by 0.01,
            // so 75 becomes 0.75. Nothing is shown if the loading UI is already gone.
            SC2SLoadingProgress* msg = (SC2SLoadingProgress*)bytes;
            if (__loadingUI != null)
            {
                __loadingUI.OnRoleLoadProgress(msg->playerSid, msg->loadingProgress * 0.01f);
            }
        }

        unsafe void OnGameEndHandler(int winCamp)
        {
            // Disables further UI input once the match is over.
            isUIEnable = false;

            __deadDragPannelUI.gameObject.SetActive(false);
            
                WCBattleFinishRequest req = new WCBattleFinishRequest();
            req.type = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[gameMode.configIndex].id;
                req.roomId = roomId;
                req.pvpRoomId = pvpRoomId;
                req.time = GetMode().currentTime.toInt();
                req.groupInfo1 = new WCBattleFinishGroupInfo();
                req.groupInfo2 = new WCBattleFinishGroupInfo();
                req.groupInfo1.teamScore = GetMode().teamScore[0];
                req.groupInfo2.teamScore = GetMode().teamScore[1];
                // winCamp 0 makes group 1 the winner, 1 makes group 2 the winner, and any other
                // value marks both as a draw.
                if (winCamp == 0)
                {
                    req.groupInfo1.winState = (int)BATTLE_RES.WIN;
                    req.groupInfo2.winState = (int)BATTLE_RES.LOST;
                }
                else if (winCamp == 1)
                {
                    req.groupInfo1.winState = (int)BATTLE_RES.LOST;
                    req.groupInfo2.winState = (int)BATTLE_RES.WIN;
                }
                else
                {
                    req.groupInfo1.winState = (int)BATTLE_RES.FLAT;
                    req.groupInfo2.winState = (int)BATTLE_RES.FLAT;
                }

                var players = GetMode().modeData.totalUserInfo;

                List<int> damagePlayerIndexMap = new List<int>();
                List<int> bearDamagePlayerIndexMap = new List<int>();
                ComputeDamageAndBearDamageRank(damagePlayerIndexMap, bearDamagePlayerIndexMap);

                // A null roster yields an empty report. Index i is used for the kill system,
                // player scores and GetWarPlayerByIndex alike, so all of them follow the
                // totalUserInfo order.
                int playerCount = players != null ? players.Length : 0;
                for (int i = 0; i < playerCount; i++)
                {
                    WCBattleFinishPlayerInfo playerInfo = new WCBattleFinishPlayerInfo();

                    playerInfo.playerId = players[i].playerId;
                    playerInfo.killNum = gameMode.killSystem.playerNodes[i].playerKillNum;
                    playerInfo.deathNum = gameMode.killSystem.playerNodes[i].deadNum;
                    playerInfo.assistNum = gameMode.killSystem.playerNodes[i].playerAssisNum;
                    playerInfo.maxMultiKill = gameMode.killSystem.playerNodes[i].maxContinuousKillNum;
                    playerInfo.score = GetMode().playersScore[i];                    

                    var player = gameMode.mainLogic.GetWarPlayerByIndex(i);
                    playerInfo.damage = player.currentUsefulDamage;
                    playerInfo.bearDamage = player.currentBearDamage;
                    // Rank is the position in the descending list plus one, so the top player is
                    // 1; IndexOf returns -1 for a missing index, giving rank 0.
                    playerInfo.bearDamageRank = bearDamagePlayerIndexMap.IndexOf(i) + 1;
                    playerInfo.damageRank = damagePlayerIndexMap.IndexOf(i) + 1;

                    // Camp 0 goes to group 1 and every other camp to group 2.
                    if (player.camp == 0)
                        req.groupInfo1.playerInfos.Add(playerInfo);
                    else
                        req.groupInfo2.playerInfos.Add(playerInfo);
                }

                ushort dataLength;
                // Serializes the request and reports its byte length, which is carried in the
                // header of the outgoing struct.
                var resultBytes = Message.ProtoMsgHeader.WriteMsg((int)req.cmd, -1, req, out dataLength);
                // Pinning keeps the array from moving while the struct holds a pointer to it and
                // the connector sends it; the role sid is cut to ushort and the camp to byte.
                fixed (byte* data = resultBytes)
                {
                    SC2SWarResult msg = new SC2SWarResult((ushort)GameRoot.instance.gamePlayer.warRoleSid, (gameMode.mainLogic.hashValue), (byte)winCamp, dataLength, data);
                    connector.Send((byte*)&msg, msg.GetSize());
                }

            // Unsubscribing makes this handler report at most once for this subscription.
            GetMode().gameEndHandler -= OnGameEndHandler;
        }

        /// <summary>
        /// Fills both lists with player indices ordered from highest to lowest value. Players are
        /// bucketed by value in a SortedDictionary, whose keys iterate in ascending order; the
        /// buckets are flattened and the list reversed. Example: damages [50, 80, 50] give {50: [0,
        /// 2], 80: [1]}, flattened to [0, 2, 1] and reversed to [1, 2, 0], so ties end up with the
        /// higher index first.
        /// </summary>
        void ComputeDamageAndBearDamageRank(List<int> damagePlayerIndexMap, List<int> bearDamagePlayerIndexMap)
        {
            SortedDictionary<int, List<int>> damageSortMap = new SortedDictionary<int, List<int>>();
            SortedDictionary<int, List<int>> bearDamageSortMap = new SortedDictionary<int, List<int>>();

            var constTable = Table.GameTableManager.instance.GetTable<Table.ConstantTable>().constantConfig;

            int playerCount = gameMode.modeData.totalUserInfo.Length;
            for (int i = 0; i < playerCount; i++)
            {
                int damage = gameMode.mainLogic.GetWarPlayerByIndex(i).currentUsefulDamage;
                int bearDamage = gameMode.mainLogic.GetWarPlayerByIndex(i).currentBearDamage;
                // Players with equal values share one bucket instead of overwriting each other.
                if (damageSortMap.ContainsKey(damage))
                {
                    List<int> list = damageSortMap[damage];
                    list.Add(i);
                }
                else
                {
                    List<int> list = new List<int>();
                    list.Add(i);
                    damageSortMap.Add(damage, list);
                }

                if (bearDamageSortMap.ContainsKey(bearDamage))
                {
                    List<int> list = bearDamageSortMap[bearDamage];
                    list.Add(i);
                }
                else
                {
                    List<int> list = new List<int>();
                    list.Add(i);
                    bearDamageSortMap.Add(bearDamage, list);
                }
            }

            foreach (KeyValuePair<int, List<int>> item in damageSortMap)
            {
                // playerCount is reused here as the size of the current bucket.
                playerCount = item.Value.Count;
                for (int i = 0; i < playerCount; i++)
                {
                    damagePlayerIndexMap.Add(item.Value[i]);
                }
            }
            // Reversing turns the ascending order into descending, so index 0 is the top damage
            // dealer.
            damagePlayerIndexMap.Reverse();
            
            foreach (KeyValuePair<int, List<int>> item in bearDamageSortMap)
            {
                playerCount = item.Value.Count;
                for (int i = 0; i < playerCount; i++)
                {
                    bearDamagePlayerIndexMap.Add(item.Value[i]);
                }
            }
            bearDamagePlayerIndexMap.Reverse();
        }

        /// <summary>
        /// Each object is destroyed only if it exists and the field is then cleared, so a second
        /// call skips it. The kill-animation logic is a plain object with its own Destroy, not a
        /// Unity object; base.Destroy runs last.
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
            if (__playerDeadUI != null)
            {
                UnityEngine.Object.Destroy(__playerDeadUI.gameObject);
                __playerDeadUI = null;
            }
            if (__killAnimationUILogic != null)
            {
                __killAnimationUILogic.Destroy();
                __killAnimationUILogic = null;
            }
            if (__deadDragPannelUI != null)
            {
                UnityEngine.Object.Destroy(__deadDragPannelUI.gameObject);
                __deadDragPannelUI = null;
            }
            base.Destroy();
        }
    }
}
