/*
 * Turns a skill result into bullets, chosen by the bullet table's type. A FORWARD type fires one
 * bullet. TARGET_ROLE fires one per target using LineBullet, and any other type fires one per
 * target aimed at that target's current position. Bullet hits are reported through __OnSkillHit
 * and then deal skill damage. A position bullet instead hits everyone inside its radius when its
 * cancel event fires.
 */
using System.Collections.Generic;
using Table;
using War.AttackorScript.Bullet;

namespace War.SkillScript
{
    /// <summary>
    /// 发射子弹（子弹 id 为 value0）：追踪每个目标、飞向每个目标的位置或向前直飞
    /// </summary>
    public class AddBulletLogic : SkillScriptLogic
    {
        private int __bulletConfigIndex;
        private List<LogicActionManager.RoleNode> __hitNodes = new List<LogicActionManager.RoleNode>();

        public override void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            base.OnBind(mainLogic, roleIndex, bagIndex);
            __isHitOnResult = false;
            // value0 of the skill config is the bullet id, resolved once at bind time to a table
            // index.
            __bulletConfigIndex = GameTableManager.instance.GetTable<SkillBulletItemTable>().indexMap[__skillConfig.value0];
        }

        protected override void OnSkillResult()
        {
            base.OnSkillResult();
            SkillBulletItemTable.BulletType type = (SkillBulletItemTable.BulletType)GameTableManager.instance.GetTable<SkillBulletItemTable>().configs[__bulletConfigIndex].scriptType;
            // A forward bullet ignores the target list, so it is created even with no targets.
            if (type == SkillBulletItemTable.BulletType.FORWARD)
            {
                OnCreateBullet(new AutoTargetTPBullet(__bulletConfigIndex, __bindRole.camp, __roleIndex));
                return;
            }
            for (int i = 0; i < __skillTargets.Count; i++)
            {
                // The target index is a role index into warRoles.
                int target = __skillTargets[i].index;
                if (type == SkillBulletItemTable.BulletType.TARGET_ROLE) OnCreateBullet(new LineBullet(__bulletConfigIndex, __bindRole.camp, __roleIndex, target));
                else OnCreateBullet(new TargetPositionBullet(__bulletConfigIndex, __bindRole.camp, __roleIndex, __mainLogic.warRoles[target].GetPosition()));
            }
        }

        /// <summary>
        /// 子弹创建后：挂上命中和结束事件，放入战场
        /// </summary>
        protected virtual void OnCreateBullet(SkillBulletAttackor bullet)
        {
            // Handlers are attached before AddSkillNode, because AddSkillNode calls OnStart and
            // events from there must already be caught.
            bullet.hitTargetRoleHandler += __OnBulletHit;
            bullet.cancelHandler += __OnBulletEnd;
            __mainLogic.skillManager.AddSkillNode(bullet);
        }

        /// <summary>
        /// 子弹命中角色：技能伤害
        /// </summary>
        protected virtual void __OnHitRole(int roleIndex)
        {
            __mainLogic.logicActionManager.OnSkillAttack(__roleIndex, roleIndex);
        }

        private void __OnBulletHit(int bulletIndex, int targetRoleIndex)
        {
            // The shared list is cleared on every use, so results never carry over between hits.
            __hitNodes.Clear();
            __hitNodes.Add(new LogicActionManager.RoleNode { index = targetRoleIndex });
            __OnSkillHit(__hitNodes);
            __OnHitRole(targetRoleIndex);
        }

        //飞到目标位置的子弹落地：命中落点半径内的目标
        private void __OnBulletEnd(int bulletIndex)
        {
            // The cancel event fires for any bullet, but only a TargetPositionBullet does an area
            // hit. Other bullets return here.
            TargetPositionBullet bullet = __mainLogic.skillManager.skillAttackorPool[bulletIndex] as TargetPositionBullet;
            if (bullet == null) return;
            __hitNodes.Clear();
            // Roles around the landing point within the bullet's radius are gathered, filtered by
            // camp and the skill's target flag and attack type.
            __mainLogic.logicActionManager.GetTargetFlagRoles(bullet.position, __bindRole.camp, bullet.config.radius, __hitNodes,
                (int)LogicActionManager.RoleNode.Type.TROOP, __skillConfig.targetFlag, __skillConfig.attackType, __roleIndex);
            __OnSkillHit(__hitNodes);
            // Each role found takes skill damage after the group hit is reported.
            for (int i = 0; i < __hitNodes.Count; i++) __OnHitRole(__hitNodes[i].index);
        }
    }
}
