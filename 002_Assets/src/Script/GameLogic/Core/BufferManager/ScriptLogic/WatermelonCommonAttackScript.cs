namespace War.BuffScript
{
    /// <summary>
    /// 淘气小西瓜（西瓜普攻）打中目标附带的buff：目标减速
    /// </summary>
    public class WatermelonCommonAttackScript : SubRoleSpeedScript
    {
    }
}
