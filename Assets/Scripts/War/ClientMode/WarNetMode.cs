/*
 * Drives a networked battle on the client. Init takes the battle info, lets the subclass fill the
 * mode data and records the local player. ConnectWarServer, available to subclasses, registers
 * handlers for the loading, start, frame and hash messages and then enters the room. Run, called
 * every frame, posts local input and dispatches queued packets. A start-loading message builds the
 * game mode and runs StartLoad, and a start-game message builds the WarLogic from the server's
 * seed. Each frame message applies every player's commands in order, then runs one logic step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.storm.message.pvp;
using Message;
using SMessage;
using Common;
using War.GameMode;
using War.UI;
using War.ClientMode.FrameInput;

namespace War.ClientMode
{
    /// <summary>
    /// 联网战斗客户端：连接战斗服、加载、收到开始后按服务器下发的帧运行战斗逻辑（帧同步）。
    /// 流程：Init(战斗信息) -> 进入房间 -> 开始加载 -> 加载完成 -> 开始游戏(种子) -> 每帧操作 -> 结束上报
    /// </summary>
    public abstract class WarNetMode
    {
        public Table.WarModeTable.Config modeConfig;
        public WarGameMode gameMode;
        /// <summary>
        /// 本地玩家（观战时为null）
        /// </summary>
        public WarPlayer clientPlayer;
        /// <summary>
        /// Set when the game starts and cleared by Destroy.
        /// </summary>
        public bool isUIEnable;
        public string roomId;
        public string pvpRoomId;
        /// <summary>
        /// 比赛结束时一起销毁的物体
        /// </summary>
        public List<GameObject> gameEndDestroyObjects = new List<GameObject>();

        protected WarConnector connector;
        protected MsgFunMap msgFunMap = new MsgFunMap();
        protected WarLoadingUI __loadingUI;

        private WarGameMode.ModeData __modeData;
        private int __modeMapIndex;
        private ushort __playerSid;
        private int __playerIndex;
        /// <summary>
        /// Maps a player's sid to its position in totalUserInfo; used to route frame commands.
        /// </summary>
        private Dictionary<int, int> __sidPlayerIndices = new Dictionary<int, int>();
        private GameObject __map;
        private RoleCameraController __camera;
        private TinyMapUI __tinyMapUI;
        private HeroNodeManager __heroNodeManager;
        private DamageShowManager __damageShowManager = new DamageShowManager();

        /// <summary>
        /// 本地玩家的帧输入（连上战斗服后可用）
        /// </summary>
        public IWarFrameInput warFrameInput
        {
            get { return connector; }
        }

        protected WarNetMode(int modeConfigIndex, int modeMapIndex)
        {
            // Resolved once; StartLoad later reads mapRes from it using the map index.
            modeConfig = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[modeConfigIndex];
            __modeMapIndex = modeMapIndex;
            __modeData = new WarGameMode.ModeData();
            __modeData.configIndex = modeConfigIndex;
        }

        /// <summary>
        /// 收到战斗信息：生成比赛数据，记下本地玩家，连接战斗服
        /// </summary>
        public void Init(NotifyWarInfoResponse msg)
        {
            roomId = msg.roomId;
            pvpRoomId = msg.pvpRoomId;
            // The subclass fills the mode data first, because the sid map below is built from
            // totalUserInfo.
            OnPrcessMsg(__modeData, msg);
            __playerSid = (ushort)GameRoot.instance.gamePlayer.warRoleSid;
            __playerIndex = GameRoot.instance.gamePlayer.warRoleIndex;
            // The player index is the position in totalUserInfo. If a sid appears twice, the last
            // position wins.
            for (int i = 0; i < __modeData.totalUserInfo.Length; ++i) __sidPlayerIndices[__modeData.totalUserInfo[i].sid] = i;
            OnInitComplete(msg);
        }

        protected abstract void OnPrcessMsg(WarGameMode.ModeData modeData, NotifyWarInfoResponse msg);

        protected abstract void OnInitComplete(NotifyWarInfoResponse msg);

        protected abstract WarGameMode GetGameMode(WarGameMode.ModeData modeData);

        protected void ConnectWarServer(string ip, int port)
        {
            connector = new WarConnector(__playerSid);
            // On failure only an error is logged. The connector stays set but unconnected, so
            // later sends are skipped.
            if (connector.Connect(ip, port)) OnConnectSuccessful();
            else Debug.LogError("connect war server " + ip + ":" + port + " failed");
        }

        protected virtual unsafe void OnConnectSuccessful()
        {
            // Handlers are registered before entering the room, because Dispatch drops packets for
            // unregistered ids.
            msgFunMap.RegisterEvent(MessageId.MSG_S2C_START_LOADING, OnStartLoadMap);
            msgFunMap.RegisterEvent(MessageId.MSG_S2C_START_GAME, OnStartGame);
            msgFunMap.RegisterEvent(MessageId.MSG_S2C_UPDATE_FRAME, OnUpdateFrame);
            msgFunMap.RegisterEvent(MessageId.MSG_S2C_REQUEST_HASH_VALUE, OnRequestHashValue);
            connector.Send(MessageId.MSG_C2S_ENTER_ROOM);
        }

        /// <summary>
        /// 服务器通知开始加载
        /// </summary>
        protected virtual unsafe void OnStartLoadMap(byte* bytes, int length)
        {
            // Built before the load coroutine starts. OnUpdateFrame ignores frames until this mode
            // has a mainLogic.
            gameMode = GetGameMode(__modeData);
            GameRoot.instance.StartCoroutine(__Load());
        }

        private IEnumerator __Load()
        {
            yield return StartLoad();
            // Sent only after all of StartLoad has finished, including subclass steps that yield
            // to it.
            connector.Send(MessageId.MSG_C2S_LOAD_COMPLETE);
        }

        /// <summary>
        /// 加载界面、地图和相机，并上报进度
        /// </summary>
        protected virtual IEnumerator StartLoad()
        {
            __loadingUI = WarLoadingUI.Create(__modeData);
            __SendLoadingProgress(0);
            // Yielding between steps spreads the loading over several frames.
            yield return null;
            __map = Object.Instantiate(Resources.Load<GameObject>(modeConfig.mapRes[__modeMapIndex]));
            // Progress is reported as 0, 50 and 100 around the two loading steps.
            __SendLoadingProgress(50);
            yield return null;
            GameObject camera = new GameObject("WarCamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            __camera = camera.AddComponent<RoleCameraController>();
            __SendLoadingProgress(100);
        }

        private unsafe void __SendLoadingProgress(int progress)
        {
            SC2SLoadingProgress msg = new SC2SLoadingProgress();
            msg.id = MessageId.MSG_C2S_LOADING_PROGRESS;
            msg.playerSid = __playerSid;
            msg.loadingProgress = (byte)progress;
            connector.Send((byte*)&msg, sizeof(SC2SLoadingProgress));
            // The UI takes a fraction, so 50 becomes 0.5.
            __loadingUI.OnRoleLoadProgress(__playerSid, progress * 0.01f);
        }

        private unsafe void OnStartGame(byte* bytes, int length)
        {
            OnClientStartGame(((SS2CStartGame*)bytes)->randomSeed);
        }

        /// <summary>
        /// 开始游戏：用服务器的种子建立战斗逻辑，放入玩家
        /// </summary>
        public virtual void OnClientStartGame(uint randomSeed)
        {
            War.Actor.Impl.ActorFactory actorFactory = new War.Actor.Impl.ActorFactory();
            WarLogic mainLogic = new WarLogic(gameMode, randomSeed, actorFactory, new WarScene(__map));
            GameWarSystem warSystem = GameWarSystem.GetWarSystem();
            // Only the mode registered as the war system's client mode installs this logic as the
            // main logic, notifies the system and shows the HUD.
            if (warSystem != null && warSystem.clientMode == this) warSystem.mainLogic = mainLogic;
            mainLogic.StartGame();
            clientPlayer = mainLogic.GetWarPlayerByIndex(__playerIndex);
            actorFactory.SetClientPlayerChanged(clientPlayer.index);
            if (warSystem != null && warSystem.clientMode == this) warSystem.OnStartGame(__playerIndex);
            mainLogic.InitTalents();
            if (__loadingUI != null)
            {
                Object.Destroy(__loadingUI.gameObject);
                __loadingUI = null;
            }
            // The camera aims at a point half the player's height above its transform.
            __camera.SetLookTarget(clientPlayer.roleActor.GetRoleTransform(), clientPlayer.roleHeight * 0.5f);
            if (warSystem != null && warSystem.clientMode == this) __ShowHUD(mainLogic);
            // Set last, once the logic, players and HUD are in place.
            isUIEnable = true;
        }

        /// <summary>
        /// 两种玩法共有的战斗界面（只给当前战斗的客户端）：小地图、英雄头顶头像、受击数字、天赋（本地玩家有天赋点时）
        /// </summary>
        private void __ShowHUD(WarLogic mainLogic)
        {
            __tinyMapUI = TinyMapUI.Create();
            __tinyMapUI.Init(mainLogic, __playerIndex);
            __heroNodeManager = new HeroNodeManager(mainLogic);
            for (int i = 0; i < mainLogic.warPlayerIndices.Length; ++i)
            {
                WarPlayer player = mainLogic.GetWarPlayerByIndex(i);
                __heroNodeManager.PushHeroNode(i);
                // Shows hp − sourceHP, so a drop from 100 to 70 shows −30.
                player.roleHPChangedHandler += (sourceHP, hp, sourceRoleIndex) => __damageShowManager.Show(player.roleActor, hp - sourceHP, false);
            }
            // The talent UI appears only when the local player's talent count is positive and the
            // game player's role index matches the player this mode tracks.
            if (clientPlayer.currentTalentCount <= 0 || GameRoot.instance.gamePlayer.warRoleIndex != __playerIndex) return;
            TalentSelectUI3 talentUI = PFUI.UINodeSystem.instance.CreateUINode<TalentSelectUI3>(TalentSelectUI3.RES_NAME);
            talentUI.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
            talentUI.ShowUI(true);
        }

        /// <summary>
        /// 一帧：按顺序执行所有玩家的操作，然后运行一次战斗逻辑
        /// </summary>
        private unsafe void OnUpdateFrame(byte* bytes, int length)
        {
            // Frames that arrive before the game starts are ignored.
            WarLogic mainLogic = gameMode == null ? null : gameMode.mainLogic;
            if (mainLogic == null) return;
            SFrameMsg* msg = (SFrameMsg*)bytes;
            // Commands follow the header directly, laid out as Post builds them.
            SFrameCommand* commands = (SFrameCommand*)(bytes + sizeof(SFrameMsg));
            for (int i = 0; i < msg->commandCount; ++i)
            {
                int playerIndex;
                // Commands from unknown sids are skipped; the rest are applied in message order
                // before the single logic step.
                if (__sidPlayerIndices.TryGetValue(commands[i].playerSid, out playerIndex))
                    __ApplyCommand(mainLogic.GetWarPlayerByIndex(playerIndex), commands[i]);
            }
            mainLogic.Run();
        }

        private void __ApplyCommand(WarPlayer player, SFrameCommand command)
        {
            // Unknown command types are ignored.
            switch (command.type)
            {
                case WarConnector.MOVE:
                    player.navAgent.Move(new Utils.FFloat(command.value));
                    break;
                case WarConnector.END_MOVE:
                    player.navAgent.Stop();
                    break;
                case WarConnector.SKILL:
                    player.skillBag.FireSkill(command.value);
                    break;
                case WarConnector.TALENT:
                    player.AddTalent(command.value);
                    break;
            }
        }

        private unsafe void OnRequestHashValue(byte* bytes, int length)
        {
            SC2SHashValue msg = new SC2SHashValue();
            msg.id = MessageId.MSG_C2S_HASH_VALUE;
            msg.playerSid = __playerSid;
            msg.frameIndex = gameMode.mainLogic.frameCount;
            msg.hashValue = gameMode.mainLogic.hashValue;
            connector.Send((byte*)&msg, sizeof(SC2SHashValue));
        }

        /// <summary>
        /// 每帧：发出本地操作，处理收到的战斗服消息
        /// </summary>
        public void Run()
        {
            if (connector == null) return;
            // Local input is posted before incoming packets are handled.
            connector.Post();
            byte[] packet;
            while (connector != null && (packet = connector.Receive()) != null) msgFunMap.Dispatch(packet);
        }

        public virtual void Destroy()
        {
            if (connector != null)
            {
                // Closed first, so no more packets arrive while the scene objects are torn down.
                connector.Close();
                connector = null;
            }
            if (__loadingUI != null) Object.Destroy(__loadingUI.gameObject);
            for (int i = 0; i < gameEndDestroyObjects.Count; ++i)
            {
                // The null check skips objects that were already destroyed elsewhere.
                if (gameEndDestroyObjects[i] != null) Object.Destroy(gameEndDestroyObjects[i]);
            }
            gameEndDestroyObjects.Clear();
            if (__map != null) Object.Destroy(__map);
            if (__camera != null) Object.Destroy(__camera.gameObject);
            if (__tinyMapUI != null) __tinyMapUI.Destroy();
            if (__heroNodeManager != null) __heroNodeManager.Clear();
            __damageShowManager.Clear();
            // Looked up through the UI system, because __ShowHUD keeps no reference to the talent
            // UI.
            TalentSelectUI3 talentUI = PFUI.UINodeSystem.instance.GetUINode<TalentSelectUI3>();
            if (talentUI != null) talentUI.Destroy();
            isUIEnable = false;
        }
    }
}
