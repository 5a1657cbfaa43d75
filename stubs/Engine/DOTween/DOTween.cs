// Stand-in of DOTween (not the real one): tweens advanced by the engine's frame loop (ease OutQuad, DOTween's default).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object __target;
        internal float __duration, __elapsed;
        internal Func<Action<float>> __setup;
        internal Action<float> __apply;
        internal TweenCallback __onComplete;
        internal bool __autoKill = true, __complete;
        public bool IsComplete() { return __complete; }
    }

    public sealed class Tweener : Tween { }
    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> __tweens = new List<Tween>();

        public static Sequence Sequence() { return Add(new Sequence(), null, 0, () => t => { }); }

        /// <summary>Kills the tweens of the target; returns how many.</summary>
        public static int Kill(object target) { return __tweens.RemoveAll(t => t.__target == target); }

        internal static T Add<T>(T t, object target, float duration, Func<Action<float>> setup) where T : Tween
        {
            t.__target = target;
            t.__duration = duration;
            t.__setup = setup;
            __tweens.Add(t);
            return t;
        }

        internal static Tweener To(object target, float duration, Func<Action<float>> setup) { return Add(new Tweener(), target, duration, setup); }

        internal static void __Step(float deltaTime)
        {
            foreach (var t in __tweens.ToArray())
            {
                if (t.__target is UnityEngine.Object o && !o)
                {
                    __tweens.Remove(t);
                    continue;
                }
                if (t.__apply == null) t.__apply = t.__setup();
                t.__elapsed += deltaTime;
                float k = t.__duration <= 0 ? 1 : Mathf.Clamp01(t.__elapsed / t.__duration);
                t.__apply(k * (2 - k));
                if (k < 1) continue;
                t.__complete = true;
                __tweens.Remove(t);
                t.__onComplete?.Invoke();
            }
        }

        internal static void __Reset() { __tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; in DOTween it rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.localPosition.x;
                return e => { Vector3 p = target.localPosition; p.x = from + (endValue - from) * e; target.localPosition = p; };
            });
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 done = Vector3.zero;
                return e => { target.localPosition += byValue * e - done; done = byValue * e; };
            });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color to = endValue, from = target.color, done = new Color(0, 0, 0, 0);
                return e =>
                {
                    Color c = target.color, now = new Color((to.r - from.r) * e, (to.g - from.g) * e, (to.b - from.b) * e, (to.a - from.a) * e);
                    target.color = new Color(c.r + now.r - done.r, c.g + now.g - done.g, c.b + now.b - done.b, c.a + now.a - done.a);
                    done = now;
                };
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector2 from = target.sizeDelta;
                return e => target.sizeDelta = from + (endValue - from) * e;
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The flag is stored but nothing here reads it, so a finished tween is always removed; in
        /// DOTween a tween with autokill off stays alive and can be restarted or rewound.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.__autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.__onComplete = action; return t; }
    }
}
