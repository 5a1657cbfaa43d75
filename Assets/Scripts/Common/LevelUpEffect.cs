/*
 * Shows a GameObject and hides it after keepTime seconds, using a coroutine run on GameRoot.
 */
using System.Collections;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 升级特效：显示一段时间后隐藏
    /// </summary>
    public class LevelUpEffect
    {
        private GameObject __effect;
        private int __playVersion;

        public LevelUpEffect(GameObject levelUpGo)
        {
            __effect = levelUpGo;
        }

        public void Play(float keepTime)
        {
            __effect.SetActive(true);
            // Each Play increments __playVersion, so an earlier hide coroutine sees a stale
            // version and does nothing. Replaying at 1 s with keepTime 2 keeps the effect visible
            // until 3 s, not 2 s.
            GameRoot.instance.StartCoroutine(__Hide(keepTime, ++__playVersion));
        }

        private IEnumerator __Hide(float keepTime, int version)
        {
            yield return new WaitForSeconds(keepTime);
            if (version == __playVersion && __effect != null) __effect.SetActive(false);
        }
    }
}
