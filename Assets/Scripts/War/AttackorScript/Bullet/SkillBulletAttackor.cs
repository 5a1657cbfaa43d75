/*
 * Base for the bullet attackors: it loads the bullet config, starts at the source role's position
 * and counts down keepTime. OnStart builds the visual actor. Subclasses move the bullet and call
 * OnHitTargetRole on contact, and Run ends the bullet through OnTimeEnd when time runs out. Both
 * endings notify an optional handler with nodeData.Value and remove the node from skillManager, so
 * nodeData must be set before OnStart or any ending.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;
using BulletTable = Table.SkillBulletItemTable;

namespace War.AttackorScript.Bullet
{
    public class SkillBulletAttackor : SkillAttackor
    {
        /// <summary>
        /// Both delegates receive nodeData.Value as the bullet index.
        /// </summary>
        public delegate void Cancel(int bulletIndex);
        public delegate void HitTargetRole(int bulletIndex, int targetRoleIndex);

        protected Utils.FFloat __lastTime;
        public Utils.FFloat lastTime
        {
            get
            {
                return __lastTime;
            }
        }
        protected War.Actor.IBulletActor __bulletActor;
        public War.Actor.IBulletActor bulletActor
        {
            get
            {
                return __bulletActor;
            }
        }
        protected BulletTable.Config __config;
        public BulletTable.Config config
        {
            get
            {
                return __config;
            }
        }

        public Cancel cancelHandler;
        public HitTargetRole hitTargetRoleHandler;

        public SkillBulletAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
            __config = GameTableManager.instance.GetTable<BulletTable>().configs[__configIndex];
            position = __warLogic.warRoles[sourceRoleIndex].GetPosition();
            // A keepTime below zero makes a bullet that never expires, since Run skips the
            // countdown.
            __lastTime = __config.keepTime;
        }

        public override void OnStart()
        {
            __bulletActor = __warLogic.actorFactory.CreateBulletActor(__warLogic, nodeData.Value, __config.modelType);
            if (__bulletActor != null) __bulletActor.OnStart(__config.modelRes);
        }

        public override void OnRemove() { }

        protected virtual void OnHitTargetRole(int targetRoleIndex)
        {
            if (hitTargetRoleHandler != null) hitTargetRoleHandler(nodeData.Value, targetRoleIndex);
            // No actor call is made here, unlike OnTimeEnd, which also cancels the actor.
            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }

        protected virtual void OnTimeEnd()
        {
            if (__bulletActor != null) __bulletActor.OnCancel();
            if (cancelHandler != null) cancelHandler(nodeData.Value);
            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }

        public override void Run(Utils.FFloat elapse)
        {
            if (__lastTime >= 0)
            {
                __lastTime -= elapse;
                // The bullet ends on the tick that brings its time to zero or below; for example,
                // 0.3 left with elapse 0.3 ends it now.
                if (__lastTime <= 0)
                    OnTimeEnd();
            }
        }
    }
}
