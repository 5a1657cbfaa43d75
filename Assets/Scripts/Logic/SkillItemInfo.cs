/// <summary>
/// 玩家拥有的一个技能道具(技能书)
/// </summary>
public class SkillItemInfo
{
    /// <summary>
    /// GroupItemID identifies the item; Level and Exp belong to that item.
    /// </summary>
    public int GroupItemID;
    public int Level;
    public int Exp;
}
