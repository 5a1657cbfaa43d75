using System.Collections.Generic;

/// <summary>
/// 玩家拥有的一个英雄
/// </summary>
public class HeroInfo
{
    /// <summary>
    /// cup counts this hero only and is kept apart from GamePlayer.curCup.
    /// </summary>
    public string heroId;
    public int level;
    public int exp;
    /// <summary>
    /// 该英雄的奖杯数
    /// </summary>
    public int cup;
    /// <summary>
    /// 每个天赋等级选中的选项下标
    /// </summary>
    public List<string> talentList = new List<string>();
}
