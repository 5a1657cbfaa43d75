/// <summary>
/// 本地玩家的数据
/// </summary>
public class GamePlayer
{
    /// <summary>
    /// 战斗中本地玩家的阵营
    /// </summary>
    public int warCamp;
}
