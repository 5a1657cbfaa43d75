/*
 * Base visual for a bullet. It keeps the logic and the bullet's pool index so that a cancel can
 * find the matching attackor. Subclasses override OnStart and OnMove and create __moveController;
 * SetPosition snaps through that controller only when it exists. OnCancel plays the end effect
 * through BulletActorHelper and then destroys the actor.
 */
using Common;
using UnityEngine;
using War.AttackorScript.Bullet;

namespace War.Actor.Impl
{
    /// <summary>
    /// 子弹演员基类：插值移动，取消时播放结束特效，随子弹销毁
    /// </summary>
    public abstract class BulletActorBase : ActorBase, IBulletActor
    {
        protected WarLogic __mainLogic;
        protected int __bulletIndex;
        protected RoleInterpolation __moveController;

        public BulletActorBase(WarLogic mainLogic, int bulletIndex)
        {
            __mainLogic = mainLogic;
            __bulletIndex = bulletIndex;
        }

        public virtual void OnStart(string resUrl)
        {
        }

        public void SetPosition(Vector3 position)
        {
            if (__moveController != null)
                __moveController.SetPosition(position);
        }

        public virtual void OnMove(Vector3 position)
        {
        }

        public virtual void OnCancel()
        {
            // The pool entry is cast with as, so an attackor of another kind reaches the helper as
            // null.
            BulletActorHelper.OnActorCancel(__mainLogic.skillManager.skillAttackorPool[__bulletIndex] as SkillBulletAttackor);
            OnDestroy();
        }

        protected void OnDestroy()
        {
            // Clearing the controller makes any later SetPosition call do nothing.
            __moveController = null;
            Destroy();
        }
    }
}
