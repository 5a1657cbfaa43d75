/*
 * Flies in a fixed straight line toward a point and ends by timeout on arrival, not by collision.
 * The constructor sets the lifetime to the travel time, OnStart fixes the direction, and Run moves
 * the bullet and then lets the base countdown end it.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Bullet
{
    public class TargetPositionBullet : SkillBulletAttackor
    {
        public Vector3 targetPosition { get; private set; }
        Vector3 __currentSpeed;
        public TargetPositionBullet(int configIndex, int camp, int roleIndex, Vector3 targetPosition) : base(configIndex, camp, roleIndex)
        {
            this.targetPosition = targetPosition;

            // Travel time is distance / speed; for example, 10 units at speed 5 gives a lifetime
            // of 2.
            __lastTime = new FFloat(Vector3.Distance(targetPosition, position) / __config.speed.toRoundFloat());
        }

        public override void OnStart()
        {
            base.OnStart();
            __currentSpeed = targetPosition - position;
            __currentSpeed.Normalize();
        }

        public override void Run(Utils.FFloat elapse)
        {
            Utils.FFloat deltaDistance = elapse * __config.speed;
            position += new Vector3((new FFloat(__currentSpeed.x) * deltaDistance).toRoundFloat(), (new FFloat(__currentSpeed.y) * deltaDistance).toRoundFloat(),
                (new FFloat(__currentSpeed.z) * deltaDistance).toRoundFloat());
            if(__bulletActor != null) __bulletActor.OnMove(position);
            base.Run(elapse);
        }
    }
}
