/*
 * Moves a bullet in a straight line each tick and stops it at the first matching role its swept
 * path touches. Run advances the position, updates the actor, then asks logicActionManager for at
 * most one role between the old and new positions. A hit goes to OnHitTargetRole; otherwise the
 * base lifetime countdown runs. attackType, targetFlag and direction must be set before the first
 * Run.
 */
using System.Collections.Generic;
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;

namespace War.AttackorScript.Bullet
{
    //自动向前做直线运动
    public class AutoTargetTPBullet : SkillBulletAttackor
    {
        public int attackType;
        public int targetFlag;                                      //目标类型Table.CommonType.SkillTarget
        public Vector3 direction;

        List<LogicActionManager.RoleNode> __skillTargets;
        public AutoTargetTPBullet(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            __skillTargets = new List<LogicActionManager.RoleNode>();
        }

        public override void Run(Utils.FFloat elapse)
        {
            Utils.FFloat deltaDistance = elapse * __config.speed;
            Vector3 lastPosition = position;
            // Each axis is rounded on its own. The step is elapse × speed times the length of
            // direction, so only a unit direction moves exactly elapse × speed.
            position += new Vector3((new FFloat(direction.x) * deltaDistance).toRoundFloat(), (new FFloat(direction.y) * deltaDistance).toRoundFloat(),
                (new FFloat(direction.z) * deltaDistance).toRoundFloat());
            if (__bulletActor != null) __bulletActor.OnMove(position);

            // Cleared before the query so that a hit found on an earlier tick never carries over.
            __skillTargets.Clear();
            __warLogic.logicActionManager.GetTargetFlagRolesForMovedObjects(lastPosition, position, sourceCamp, __config.radius, __skillTargets, 1, 
                targetFlag, attackType, sourceRoleIndex);
            if (__skillTargets.Count > 0)
                OnHitTargetRole(__skillTargets[0].index);
            else
                base.Run(elapse);
        }
    }
}
