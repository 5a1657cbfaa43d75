/// <summary>
/// Shared enums and constants for account kinds, fonts, gender and the top-level game states, plus
/// the contract each state system follows: entry with a parameter object, exit, receiving a network
/// message node, and a per-frame Run with the elapsed time.
/// </summary>
public enum AccountType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
    SINA_WEIBO = 2,
    QQ = 3,
    QQ_WEIBO = 4,
    ND91 = 5,
    WEIXIN = 6,
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20,
}

public enum FontEnum
{
    gongfangtongxin = 0,
    bangersSDF = 1,
    BangersChineseSDF = 2,
}

public static class GPGSIds
{
    public const string achievement_test1 = "ACHIEVEMENT_ID_PLACEHOLDER";
}

public static class GameState
{
    public const int GAME_LOGIN = 0;
    public const int GAME_HOME = 1;
    public const int GAME_WAR_SELECT_ROLE = 2;
    public const int GAME_WAR = 3;
    public const int GAME_NULL = 4;
    /// <summary>
    /// Equals the number of state constants above, which run from 0 through 4.
    /// </summary>
    public const int GAME_STATE_COUNT = 5;
}

public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

public interface IGameStateSystem
{
    void OnEnter(object parameters);
    void OnExit();
    void OnPushMsgNode(Net.NetClient.MsgNode msgNode);
    void Run(float elpase);
}
