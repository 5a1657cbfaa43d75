/*
 * When a skill bullet is cancelled, spawns its configured end effect at the bullet's position for
 * the configured keep time. A null attackor, or an end effect named "-1", spawns nothing.
 */
using Common;

namespace War.Actor.Impl
{
    public class BulletActorHelper
    {
        public static void OnActorCancel(AttackorScript.Bullet.SkillBulletAttackor attackor)
        {
            if (attackor != null)
            {
                //子弹取消时,播放结束特效
                if (attackor.config.timeEndEffect != "-1")
                {
                    AutoReleaseObject.Create(attackor.config.timeEndEffect, attackor.config.timeEndKeepTime, attackor.position);
                }
            }
        }
    }
}
