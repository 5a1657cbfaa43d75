/*
 * Slows the target as its base script does and, when it ends, calls the target's OnDartReplEnd.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 淘气小西瓜（西瓜普攻）打中目标附带的buff：代替击退，目标减速，结束时目标的被击退结束
    /// </summary>
    public class WatermelonCommonAttackScript : SubRoleSpeedScript
    {
        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.OnDartReplEnd();
        }
    }
}
