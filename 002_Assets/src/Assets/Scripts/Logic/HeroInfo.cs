/// <summary>
/// 玩家的一个英雄
/// </summary>
public class HeroInfo
{
    public int cup;
}
