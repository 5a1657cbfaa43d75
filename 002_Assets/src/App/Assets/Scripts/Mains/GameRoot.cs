using System;
using Log;
using UnityEngine;

/// <summary>
/// 游戏根节点: 全局设置、UI根、日志系统和游戏状态机
/// </summary>
public class GameRoot : MonoBehaviour
{
    public static GameRoot instance;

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
    /// 本地玩家
    /// </summary>
    public GamePlayer gamePlayer = new GamePlayer();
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

    private IGameStateSystem[] __gameStates = new IGameStateSystem[GameState.GAME_STATE_COUNT];
    private LogSystem __logSystem;

    void Awake()
    {
        instance = this;
        __logSystem = new LogSystem();
        if (logOnScreen)
            __logSystem.currentLogger = TextLog.Create(uiRoot);
        else
            __logSystem.currentLogger = new DebugLog();
    }

    void Start()
    {
        SetGameState(GameState.GAME_LOGIN);
    }

    void Update()
    {
        if (currentGameState != null)
            currentGameState.Run(Time.deltaTime);
    }

    /// <summary>
    /// 切换游戏状态: 退出旧状态系统, 进入新状态系统
    /// </summary>
    public void SetGameState(int state, object parameters = null)
    {
        if (currentGameState != null)
            currentGameState.OnExit();
        currentState = state;
        currentGameState = __gameStates[state];
        if (currentGameState != null)
            currentGameState.OnEnter(parameters);
        if (stateChangeHandler != null)
            stateChangeHandler(state);
    }
}
