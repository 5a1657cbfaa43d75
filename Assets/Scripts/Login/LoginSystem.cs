/*
 * Runs the login game state. On entry it reconnects to the home server and hands login to
 * WinnerSDK, whose callback sends a LoginRequest with the SDK uid while the loading mask is shown.
 * GameRoot routes pushed messages here and only the login reply is handled. On success it builds a
 * fresh GamePlayer with heroes and friends, records server time and switches to the home state; a
 * failed connection or a non-OK reply leaves the state unchanged.
 */
using com.storm.message;
using com.storm.message.general;
using Logic;
using Message;
using SDK;
using UnityEngine;

/// <summary>
/// 登录状态: 连接主服务器, 经WinnerSDK登录(退出账号后先登出再手动登录), 以其uid发送登录请求; 收到回复后填充玩家数据并进入主界面
/// </summary>
public class LoginSystem : IGameStateSystem
{
    public void OnEnter(object parameters)
    {
        GameRoot root = GameRoot.instance;
        // Connect closes any previous client first; without a connection the SDK login is never
        // shown.
        if (!root.Connect())
        {
            Debug.LogError("connect " + root.constantDefine.connectIP + ":" + root.constantDefine.connectPort + " failed");
            return;
        }
        WinnerSDK sdk = WinnerSDK.Instance;
        sdk.loginResultEvent = OnLoginResult;
        // After an account logout the flag is false, so the SDK session is ended before the login
        // view appears.
        if (!GameRoot.isReLogin)
            sdk.Logout();
        sdk.ShowLogin(GameRoot.isReLogin);
    }

    /// <summary>
    /// SDK登录成功: 以其uid登录主服务器
    /// </summary>
    private void OnLoginResult(LoginVO vo)
    {
        var request = new LoginRequest { account = vo.uid };
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    public void OnExit()
    {
    }

    public void OnPushMsgNode(Net.NetClient.MsgNode msgNode)
    {
        // Every other message id reaching this state is ignored.
        if (msgNode.msgId != (int)G2C_PROTO.LOGIN_RESPONSE)
            return;
        GameRoot root = GameRoot.instance;
        // The mask is closed before the state check, so it also disappears on a failed login.
        root.DestroyLoading(false);
        var response = ProtoMsgHeader.GetMsg<LoginResponse>(msgNode.memStream, msgNode.length);
        Debug.Log("login reply: " + response.state + " player " + response.playerId + " " + response.roleName + " level " + response.level
            + " exp " + response.exp + " hero " + response.heroId + " cup " + response.cup + " gold " + response.gold + " diamond " + response.diamond);
        if (response.state != ErrorCode.OK)
            return;
        root.gamePlayer = new GamePlayer
        {
            playerId = response.playerId, userId = response.userId, roleName = response.roleName, level = response.level, exp = response.exp,
            heroId = response.heroId, curCup = response.cup, HeadImg = response.head, gold = response.gold, diamond = response.diamond,
            headList = response.headList, unionId = response.unionId, untionTitle = response.unionTitle,
            guideStep = response.guideId, isDoNotDisturb = response.isDoNotDisturb, roomMsgInfo = response.roomInfo,
            inviteCode = response.inviteCode, intimacyInviteEnable = response.intimacyInvite, myWayList = response.myWayList, unionMaxNum = response.unionMaxNum,
        };
        foreach (var hero in response.heroes)
        {
            // Indexer assignment, so a repeated heroId overwrites the earlier entry.
            root.gamePlayer.heroManager.HeroMap[hero.heroId] = new HeroInfo { heroId = hero.heroId, level = hero.level, exp = hero.exp, cup = hero.cup, talentList = hero.talentList };
            // The current hero's level and experience are mirrored onto the player.
            if (hero.heroId == response.heroId)
            {
                root.gamePlayer.heroLv = hero.level;
                root.gamePlayer.heroExp = hero.exp;
            }
        }
        RedDotModel.Single.Mail_RedDot = response.mailNum;
        response.friendInfos.ForEach(root.gamePlayer.friendsManager.AddFriend);
        GameDefine define = root.constantDefine;
        define.serverTime = response.serverTime;
        define.initServerTime = System.DateTimeOffset.FromUnixTimeMilliseconds(response.serverTime).LocalDateTime;
        // Server clock minus local clock at login; a server time 5 seconds ahead gives a span of
        // +5 s.
        define.clientSubServerTimeSpan = define.initServerTime - System.DateTime.Now;
        // This calls OnExit here, then OnEnter on the home system.
        root.SetGameState(GameState.GAME_HOME);
    }

    public void Run(float elpase)
    {
    }
}
