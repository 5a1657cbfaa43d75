/*
 * Binds an effect to a role's bone and destroys it after keepTime seconds. The delay is a
 * coroutine on the GameRoot instance using Unity's scaled-time WaitForSeconds, so pausing time
 * also delays the release.
 */
using System.Collections;
using UnityEngine;

namespace War.Actor.Impl
{
    /// <summary>
    /// 绑在角色骨骼上、到时间自动销毁的特效
    /// </summary>
    public class AutoReleaseEffectNode
    {
        public static void Create(float keepTime, string resUrl, string bindBoneName, IRoleActor roleActor)
        {
            EffectNode node = new EffectNode();
            node.StartBind(resUrl, roleActor, bindBoneName);
            GameRoot.instance.StartCoroutine(__Release(node, keepTime));
        }

        private static IEnumerator __Release(EffectNode node, float keepTime)
        {
            yield return new WaitForSeconds(keepTime);
            node.Destroy();
        }
    }
}
