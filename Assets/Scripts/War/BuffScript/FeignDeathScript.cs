/*
 * Adds the role state through SetRoleStateScript. On top of that, it plays the actor's death at
 * start and its revival at end.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 假死：持续期间角色处于死亡状态（roleState DIE），不能被选为目标
    /// </summary>
    public class FeignDeathScript : SetRoleStateScript
    {
        public override void OnStart(int index)
        {
            base.OnStart(index);
            // Runs after the base has already added the role state.
            __bindRole.roleActor.OnDead();
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleActor.OnRelive();
        }
    }
}
