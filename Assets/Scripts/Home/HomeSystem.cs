/*
 * Runs the home game state. On enter it creates the main panel, hooks balance, chat, room, friend
 * and back-to-login messages into one NetMsgMap, and may start the beginner guide. Every message
 * pushed while this state is active is dispatched through that map, which is also where the home
 * screens register their own handlers. On exit it destroys every child of the UI layers from main
 * to the fourth popup and removes the manager handlers it added.
 */
using BeginnerGuide;
using Logic;

namespace Home
{
    /// <summary>
    /// 主城状态(GameState.GAME_HOME): 主界面与主城网络消息
    /// </summary>
    public class HomeSystem : IGameStateSystem
    {
        /// <summary>
        /// 主城各界面注册的网络消息处理
        /// </summary>
        public NetMsgMap netMsgMap = new NetMsgMap();
        /// <summary>
        /// 主界面
        /// </summary>
        public MainPannel mainPannel;

        public void OnEnter(object parameters)
        {
            // The panel is created first. Its Start, which registers its own handlers on this map,
            // runs later.
            mainPannel = MainPannel.Create();
            netMsgMap.RegisterEvent((int)com.storm.message.G2C_PROTO.CHANGE_BALANCE_RESPONSE, UpdatePlayerDataModel.Single.OnChangeBalanceResponse);
            int guideStep = GameRoot.instance.gamePlayer.guideStep;
            // The guide restarts only if none exists and the saved step is past UN_ENTER, not
            // STEP_COUNT, and no later than ITEM_LEVEL_UP; otherwise the home screen opens without
            // a guide.
            if (GuideSystem.instance == null && guideStep > (int)GuideSystem.Step.UN_ENTER && guideStep != (int)GuideSystem.Step.STEP_COUNT && guideStep <= (int)GuideSystem.Step.ITEM_LEVEL_UP)
                GuideSystem.Create().Reset((GuideSystem.Step)guideStep);
            ChatManager.Single.AddNetEvent(netMsgMap);
            RoomManager.Single.AddNetEvent(netMsgMap);
            GameRoot.instance.gamePlayer.friendsManager.AddNetEvent(netMsgMap);
            netMsgMap.RegisterEvent(30002, __OnBack2LoginResponse);
        }

        /// <summary>
        /// 离开主城: 关闭主界面及所有弹出层界面
        /// </summary>
        public void OnExit()
        {
            // This relies on the layer constants being consecutive child indices of uiRoot, from
            // Main_Hierarchy through PopUp_FourthHierarchy.
            for (int i = CommStaticVariable.Main_Hierarchy; i <= CommStaticVariable.PopUp_FourthHierarchy; ++i)
                HomeCommMethod.DestroyInObj(GameRoot.instance.uiRoot.GetChild(i).gameObject);
            ChatManager.Single.RemoveNetEvent(netMsgMap);
            RoomManager.Single.RemoveNetEvent(netMsgMap);
            GameRoot.instance.gamePlayer.friendsManager.RemoveNetEvent(netMsgMap);
            netMsgMap.UnRegisterMessage(30002, __OnBack2LoginResponse);
        }

        /// <summary>
        /// 退出账号(Back2LoginRequest)的回复: 回到登录状态
        /// </summary>
        private void __OnBack2LoginResponse(System.IO.MemoryStream memStream, int length)
        {
            // Changing state to login leads to OnExit, which tears down this state's screens and
            // handlers.
            GameRoot.instance.SetGameState(GameState.GAME_LOGIN);
        }

        public void OnPushMsgNode(Net.NetClient.MsgNode msgNode)
        {
            // Ids with no registered handler are dropped inside Dispatch.
            netMsgMap.Dispatch(msgNode.msgId, msgNode.memStream, msgNode.length);
        }

        public void Run(float elpase)
        {
        }
    }
}
