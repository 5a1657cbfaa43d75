/*
 * Shows a storm cloud buff as its own Spine object that follows a logic position instead of a
 * bone. The position and state are cached, so calls made before the model exists are applied when
 * __OnModelCreate builds it. SetPosition snaps the cloud to a point, while MovePosition hands the
 * point to RoleInterpolation to glide toward. Destroying the model drops the interpolator as well,
 * after which position updates are only cached.
 */
using Common;
using UnityEngine;

namespace War.Actor.Impl
{
    /// <summary>
    /// 雷雨云表现：云（modelRes）跟着逻辑位置移动，按状态（准备、可攻击、冷却）播放动画
    /// </summary>
    public class ThunderStormActor : SimpleBuffActor, IThunderstorm
    {
        /// <summary>
        /// The state value indexes this array, so SetState expects 0, 1 or 2 once a cloud exists.
        /// </summary>
        public static readonly string[] STATE_ANIMATION_NAMES = { "01", "02", "03" };

        Vector3 __position;
        int __state;
        SpineRole __cloud;
        RoleInterpolation __moveController;

        public ThunderStormActor(WarLogic mainLogic, BuffLogic bindBuffLogic)
            : base(mainLogic, bindBuffLogic)
        {
            // The cloud starts at the position of the role carrying the buff.
            __position = mainLogic.warRoles[bindBuffLogic.roleIndex].GetPosition();
        }

        public void SetPosition(Vector3 position)
        {
            __position = position;
            if (__moveController != null)
                __moveController.SetPosition(position);
        }

        public void MovePosition(Vector3 position)
        {
            // Caches the point even when no cloud exists, so a later model creation uses it.
            __position = position;
            if (__moveController != null)
                __moveController.Move(position);
        }

        public void SetState(int state)
        {
            __state = state;
            if (__cloud != null)
                __cloud.Play(STATE_ANIMATION_NAMES[state], true);
        }

        protected override void __OnModelCreate()
        {
            GameObject cloud = Object.Instantiate(GameUtils.GameTools.GetResource<GameObject>(__bindBuffLogic.config.modelRes));
            __moveController = cloud.AddComponent<RoleInterpolation>();
            // The interpolation duration is one logic step, converted to float.
            __moveController.totalTime = __mainLogic.logicElapase.toRoundFloat();
            __moveController.SetPosition(__position);
            __cloud = cloud.AddComponent<SpineRole>();
            // Replays the cached state so that a state set before creation is shown on the new
            // cloud.
            SetState(__state);
        }

        protected override void __OnModelDestroy()
        {
            // Does nothing if no cloud was created. The base bone effect is never created here, so
            // there is nothing of the base to destroy.
            if (__cloud == null)
                return;
            Object.Destroy(__cloud.gameObject);
            __cloud = null;
            __moveController = null;
        }
    }
}
