/*
 * Puts the bound role into sneak at start and takes it out of sneak at end.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 草丛中隐身：持续期间角色潜行（敌方看不到，显形buff可以让它现身）
    /// </summary>
    public class GrassAreaSneakScript : BuffScriptLogic
    {
        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.Sneak(true);
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.Sneak(false);
        }

        /// <summary>
        /// A time-out goes through OnEnd, so sneak is turned off whether the buff expires or is
        /// ended.
        /// </summary>
        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
