/*
 * A bullet skill whose bullets fly straight along the role's facing and buff the role they hit.
 */
using War.BuffScript;

namespace War.SkillScript
{
    public class SpiderSkill : AddBulletLogic
    {
        //  0 - buffConfig
        public const int BUFF_CONFIG_ID_INDEX = 0;

        protected override void OnCreateBullet(AttackorScript.Bullet.SkillBulletAttackor bullet)
        {
            // Assumes the bullet is an AutoTargetTPBullet. Its settings are filled in before
            // base.OnCreateBullet, and direction is the role's facing at creation time.
            AttackorScript.Bullet.AutoTargetTPBullet autoTPBullet = bullet as AttackorScript.Bullet.AutoTargetTPBullet;
            autoTPBullet.attackType = __skillConfig.attackType;
            autoTPBullet.targetFlag = __skillConfig.targetFlag;
            autoTPBullet.direction = __bindRole.GetForward();
            base.OnCreateBullet(bullet);
        }
        protected override void __OnHitRole(int roleIndex)
        {
            base.__OnHitRole(roleIndex);
            Table.BuffTable buffTable = Table.GameTableManager.instance.GetTable<Table.BuffTable>();
            __mainLogic.bufferManager.AddBuffer(buffTable.indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue], __bindRole.index, roleIndex);
            // Each hit adds one to the bound role's hit count.
            __bindRole.OnSkillHitTargetRoleCount(1);
        }
    }
}
