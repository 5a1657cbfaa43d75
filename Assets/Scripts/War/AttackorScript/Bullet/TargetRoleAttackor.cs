/*
 * Base for bullets aimed at one role. Each Run asks CheckMoveEnd whether the bullet has arrived,
 * hits the stored target role if so, and otherwise runs the lifetime countdown.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Bullet
{
    public class TargetRoleAttackor : SkillBulletAttackor
    {
        protected int __targetRoleIndex;
        public TargetRoleAttackor(int configIndex, int camp, int roleIndex, int targetRoleIndex) : base(configIndex, camp, roleIndex)
        {
            this.__targetRoleIndex = targetRoleIndex;
        }

        public override void OnRemove()
        {
        }

        /// <summary>
        /// The default reports arrival at once, so this class on its own hits on its first Run.
        /// </summary>
        protected virtual bool CheckMoveEnd(Utils.FFloat elapse) { return true; }

        public override void Run(Utils.FFloat elapse)
        {
            if (CheckMoveEnd(elapse)) OnHitTargetRole(__targetRoleIndex);
            else base.Run(elapse);
        }
    }
}
