/// <summary>
/// 神秘商店的一项 (LogicDefines.PayMysteryShop_EventHandler)
/// </summary>
public class Shop_MyStery
{
}
