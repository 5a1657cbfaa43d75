/*
 * A homing bullet that re-aims at its target role every tick and reports arrival through
 * CheckMoveEnd, which TargetRoleAttackor.Run turns into a hit.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Bullet
{
    public class LineBullet : TargetRoleAttackor
    {
        public LineBullet(int configIndex, int camp, int roleIndex, int targetRoleIndex) : base(configIndex, camp, roleIndex, targetRoleIndex)
        {
        }

        protected override bool CheckMoveEnd(Utils.FFloat elapse)
        {
            WarRole role = __warLogic.warRoles[__targetRoleIndex];
            // An empty target slot counts as arrival, so Run reports a hit at once.
            if (role == null) return true;
            Vector3 targetRolePos = role.GetPosition();
            Vector3 lastPosition = this.position;
            Vector3 speed = targetRolePos - position;
            // The direction is rebuilt from the target's current position, so the bullet follows a
            // moving role. elapse is reused below as the step distance.
            speed.Normalize();
            elapse *= __config.speed;
            position += new Vector3((new FFloat(speed.x) * elapse).toRoundFloat(), (new FFloat(speed.y) * elapse).toRoundFloat(), (new FFloat(speed.z) * elapse).toRoundFloat());
            if(__bulletActor != null) __bulletActor.OnMove(position);
            bool rolesIsEmpty = false;
            bool roleIn = __warLogic.logicActionManager.CheckRoleCollideForMovedObject(lastPosition, position, __config.radius, __targetRoleIndex, out rolesIsEmpty);
            // When rolesIsEmpty is false, a distance test decides, from the new position to the
            // target's pre-move position. For example, roleRadius 0.5 and bullet radius 0.2 hit
            // within 0.7. Otherwise the swept collision result decides.
            if (!rolesIsEmpty)
            {
                Utils.FFloat distance = new FFloat(Vector3.Distance(this.position, targetRolePos));
                return distance <= (__warLogic.warRoles[__targetRoleIndex].roleRadius + __config.radius);
            }
            else return roleIn;
        }
    }
}
