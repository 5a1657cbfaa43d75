/*
 * Instantiates a prefab at a world position and schedules the instance's own destruction after
 * keepTime seconds.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 放在指定位置、到时间自动销毁的特效
    /// </summary>
    public class AutoReleaseObject : MonoBehaviour
    {
        public static void Create(string resUrl, float keepTime, Vector3 position)
        {
            GameObject effect = Object.Instantiate(GameUtils.GameTools.GetResource<GameObject>(resUrl));
            effect.transform.position = position;
            // Invoke finds the private __Release by name, so renaming that method silently stops
            // the release.
            effect.AddComponent<AutoReleaseObject>().Invoke("__Release", keepTime);
        }

        private void __Release()
        {
            Destroy(gameObject);
        }
    }
}
