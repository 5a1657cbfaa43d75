/*
 * Wraps a SkeletonAnimation on track 0. Play skips the restart when the same looping animation is
 * already looping, while ForcePlay always restarts and raises startPlayHandler; the other play
 * methods build on ForcePlay. Rotate reduces an angle to a quadrant index and flips the x scale to
 * face left or right. Awake finds or adds the SkeletonAnimation, so the play methods need Awake to
 * have run.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 骨骼动画角色：播放动画，按朝向分正面（F_）背面（B_）和左右翻转
    /// </summary>
    public class SpineRole : MonoBehaviour
    {
        /// <summary>
        /// 开始播放动画
        /// </summary>
        public delegate void OnStartPlay(string animName);

        public OnStartPlay startPlayHandler;
        public SkeletonAnimation skeletonAnimation;
        public Transform roleTransform;

        /// <summary>
        /// 朝向象限：0 左后，1 右后，2 右前，3 左前（大于1为正面）
        /// </summary>
        public int currentRotateIndex = 2;

        private void Awake()
        {
            roleTransform = transform;
            skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
            if (skeletonAnimation == null) skeletonAnimation = gameObject.AddComponent<SkeletonAnimation>();
        }

        /// <summary>
        /// 按角度（0 为 +z 即背对镜头，顺时针）设置朝向
        /// </summary>
        public void Rotate(float rotate)
        {
            // Normalises the angle into [0,360): -90 gives 270 and 450 gives 90.
            rotate = (rotate % 360 + 360) % 360;
            bool isRight = rotate < 180;
            // Examples: 45 is right-back, giving 1; 200 is left-front, giving 3; 300 is left-back,
            // giving 0.
            currentRotateIndex = rotate < 90 || rotate >= 270 ? (isRight ? 1 : 0) : (isRight ? 2 : 3);
            Vector3 scale = roleTransform.localScale;
            // Only the sign of the x scale is set, keeping its size, so repeated calls never
            // compound.
            scale.x = Mathf.Abs(scale.x) * (isRight ? 1 : -1);
            roleTransform.localScale = scale;
        }

        /// <summary>
        /// 朝向指定位置
        /// </summary>
        public void Rotate(Vector3 lookAt)
        {
            Vector3 direction = lookAt - roleTransform.position;
            // Atan2(x, z) measures from +z toward +x, so a target straight along +x gives 90.
            Rotate(Mathf.Rad2Deg * (float)System.Math.Atan2(direction.x, direction.z));
        }

        /// <summary>
        /// 播放动画（正在循环播放同一动画时不重播）
        /// </summary>
        public void Play(string animName, bool isLoop, float speed = 1f)
        {
            Spine.TrackEntry current = skeletonAnimation.AnimationState.GetCurrent(0);
            skeletonAnimation.timeScale = speed;
            // timeScale is updated even when the restart is skipped.
            if (current != null && current.Loop && isLoop && current.Animation.Name == animName) return;
            ForcePlay(animName, isLoop);
        }

        /// <summary>
        /// 重新播放动画
        /// </summary>
        public void ForcePlay(string animName, bool isLoop)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, animName, isLoop);
            if (startPlayHandler != null) startPlayHandler(animName);
        }

        /// <summary>
        /// 在指定时长内播完一次动画
        /// </summary>
        public void PlayKeepTime(string animName, bool isLoop, float keepTime)
        {
            ForcePlay(animName, isLoop);
            Spine.TrackEntry entry = skeletonAnimation.AnimationState.GetCurrent(0);
            // Reads the entry ForcePlay just set and scales playback so one pass takes keepTime. A
            // 1.5 s clip with keepTime 0.5 gives timeScale 3; keepTime 0 or less gives 1.
            skeletonAnimation.timeScale = keepTime > 0 ? entry.Animation.Duration / keepTime : 1f;
        }

        /// <summary>
        /// 依次播放动画
        /// </summary>
        public void PlayQueue(List<string> animNames, bool isLastLoop)
        {
            skeletonAnimation.timeScale = 1f;
            for (int i = 0; i < animNames.Count; ++i)
            {
                // Only the last entry may loop, so earlier ones finish and let the queue advance.
                // An empty list only resets timeScale.
                bool isLoop = i == animNames.Count - 1 && isLastLoop;
                if (i == 0) ForcePlay(animNames[0], isLoop);
                else skeletonAnimation.AnimationState.AddAnimation(0, animNames[i], isLoop, 0);
            }
        }

        public void PlayAnimatorName(string animName)
        {
            ForcePlay(animName, false);
        }

        /// <summary>
        /// 从指定时刻开始播放动画
        /// </summary>
        public void PlayAnimatorNameFixedTime(string animName, float fixedTime)
        {
            ForcePlay(animName, false);
            // TrackTime is set after starting, so the animation jumps to fixedTime seconds;
            // startPlayHandler has already been raised by then.
            skeletonAnimation.AnimationState.GetCurrent(0).TrackTime = fixedTime;
        }
    }
}
