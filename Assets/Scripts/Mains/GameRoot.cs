/*
 * Global MonoBehaviour that owns the network client, the loading mask and an array of game-state
 * systems indexed by GameState constants. Awake sets the static instance, picks the logger and
 * fills the login, home and war slots, and Start then enters the login state. Each Update first
 * drains received messages into the current state's OnPushMsgNode on the main thread, then calls
 * its Run with the frame time. Other code reaches all of this through GameRoot.instance, which is
 * only set once Awake has run.
 */
using System;
using System.Collections.Generic;
using com.storm.message;
using Log;
using Logic;
using Net;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 游戏根节点: 全局设置、UI根、日志系统和游戏状态机
/// </summary>
public class GameRoot : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a GameRoot that wakes later takes over this reference.
    /// </summary>
    public static GameRoot instance;
    /// <summary>
    /// 进入登录状态时自动登录; 退出账号时置false
    /// </summary>
    public static bool isReLogin = true;

    /// <summary>
    /// 全局设置 (场景中同一节点上的GameDefine)
    /// </summary>
    public GameDefine constantDefine;
    /// <summary>
    /// UI根节点, 子节点为各UI层 (0 主界面, 1-4 弹出层, 5 引导层)
    /// </summary>
    public RectTransform uiRoot;
    public Camera uiCamera;
    /// <summary>
    /// 日志显示在屏幕上 (TextLog), 否则输出到控制台 (DebugLog)
    /// </summary>
    public bool logOnScreen;

    public int currentState = GameState.GAME_NULL;
    public IGameStateSystem currentGameState;
    /// <summary>
    /// 状态切换后通知, 参数为新状态
    /// </summary>
    public Action<int> stateChangeHandler;
    public GamePlayer gamePlayer = new GamePlayer();
    /// <summary>
    /// 多语言文字
    /// </summary>
    public LanguageController languageController = new LanguageController();

    /// <summary>
    /// Slots with no system, such as GAME_NULL, stay null; entering one leaves currentGameState
    /// null, so Update and message dispatch skip it.
    /// </summary>
    private IGameStateSystem[] __gameStates = new IGameStateSystem[GameState.GAME_STATE_COUNT];
    private LogSystem __logSystem;
    private NetClient __netClient;
    private GameObject __loading;
    private Dictionary<string, string> __teamIconDic;

    void Awake()
    {
        instance = this;
        __logSystem = new LogSystem();
        // TextLog.Create is given uiRoot, so the on-screen logger depends on uiRoot being assigned
        // in the scene.
        if (logOnScreen)
            __logSystem.currentLogger = TextLog.Create(uiRoot);
        else
            __logSystem.currentLogger = new DebugLog();
        __gameStates[GameState.GAME_LOGIN] = new LoginSystem();
        __gameStates[GameState.GAME_HOME] = new Home.HomeSystem();
        __gameStates[GameState.GAME_WAR] = new War.GameWarSystem();
    }

    /// <summary>
    /// 战队图标: 图标id -> 图片路径 (Resources/Table/TeamIconDic.json)
    /// </summary>
    public Dictionary<string, string> TeamIconDic
    {
        get
        {
            // Loaded and parsed on first access, then served from the cache.
            if (__teamIconDic == null)
                __teamIconDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Table/TeamIconDic").text);
            return __teamIconDic;
        }
    }

    void Start()
    {
        // GetInt returns 0 for an absent key, so only a stored 1 raises the target frame rate to
        // 100.
        if (PlayerPrefs.GetInt("hfle_k") == 1)
            Application.targetFrameRate = 100;
        SetGameState(GameState.GAME_LOGIN);
    }

    void Update()
    {
        // Messages are dispatched before Run, so the state handles this frame's replies before its
        // per-frame logic.
        if (__netClient != null)
            __netClient.DispatchMsgs(OnPushMsgNode);
        if (currentGameState != null)
            currentGameState.Run(Time.deltaTime);
    }

    void OnDestroy()
    {
        if (__netClient != null)
            __netClient.Close();
    }

    private void OnPushMsgNode(NetClient.MsgNode msgNode)
    {
        if (currentGameState != null)
            currentGameState.OnPushMsgNode(msgNode);
    }

    /// <summary>
    /// (重新)连接主服务器 constantDefine.connectIP:connectPort
    /// </summary>
    public bool Connect()
    {
        // The old client is closed before it is replaced, so its socket and receive loop end.
        if (__netClient != null)
            __netClient.Close();
        __netClient = new NetClient();
        return __netClient.Connect(constantDefine.connectIP, constantDefine.connectPort);
    }

    public bool IsConnected()
    {
        return __netClient != null && __netClient.IsConnected();
    }

    /// <summary>
    /// 发送消息到主服务器; showLoading: 显示加载遮罩直到回复处理时DestroyLoading
    /// </summary>
    public void SendData(int msgId, object msg, bool showLoading)
    {
        // Only one mask exists at a time; repeated sends reuse it, and a single DestroyLoading
        // removes it.
        if (showLoading && __loading == null)
        {
            __loading = new GameObject("Loading");
            __loading.transform.SetParent(uiRoot.GetChild(CommStaticVariable.Top_Hierarchy), false);
        }
        if (__netClient != null)
            __netClient.Send(msgId, msg);
    }

    public void SendData(ProtobufMessageCommand cmd, object msg, bool showLoading = false)
    {
        SendData((int)cmd, msg, showLoading);
    }

    /// <summary>
    /// 关闭加载遮罩 (调用者都传false)
    /// </summary>
    public void DestroyLoading(bool isTimeOut)
    {
        if (__loading != null)
            Destroy(__loading);
        // Cleared unconditionally, so a call with no mask open does nothing.
        __loading = null;
    }

    /// <summary>
    /// 切换游戏状态: 退出旧状态系统, 进入新状态系统
    /// </summary>
    public void SetGameState(int state, object parameters = null)
    {
        // OnExit runs before currentState changes, so the old state still sees its own value.
        if (currentGameState != null)
            currentGameState.OnExit();
        currentState = state;
        Debug.Log("game state " + state);
        currentGameState = __gameStates[state];
        if (currentGameState != null)
            currentGameState.OnEnter(parameters);
        // Listeners are notified after the new state's OnEnter has run.
        if (stateChangeHandler != null)
            stateChangeHandler(state);
    }
}
