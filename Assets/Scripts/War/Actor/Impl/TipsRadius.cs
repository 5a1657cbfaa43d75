/*
 * Shows a circular range marker in the world. It uses the self tips prefab when the given camp
 * equals the client player's camp, and the enemy prefab otherwise. Create loads, clones, places
 * and scales the prefab. SetRadius doubles the radius into x and z scale, so radius 3 gives 6.
 * Show and SetRadius do nothing once Destroy has cleared the transform.
 */
using UnityEngine;

using Table;

namespace War.Actor.Impl
{
    public class TipsRadius
    {
        private Transform __transform;

        public static TipsRadius Create(int camp, float radius, Vector3 position)
        {
            ConstantTable table = GameTableManager.instance.GetTable<ConstantTable>();
            string url = (camp == GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp) ? table.constantConfig.selfTipsRes : table.constantConfig.enemyTipsRes;

            GameObject res = Resources.Load<GameObject>(url);
            res = Object.Instantiate(res);

            TipsRadius tips = new TipsRadius();
            // The field must be set before SetRadius, because SetRadius ignores calls while the
            // transform is null.
            tips.__transform = res.transform;
            tips.__transform.position = position;
            tips.SetRadius(radius);
            return tips;
        }

        public void SetRadius(float radius)
        {
            if (__transform != null)
            {
                radius *= 2.0f;
                __transform.localScale = new Vector3(radius, 1.0f, radius);
            }
        }

        public void Show(bool isShow)
        {
            if(__transform != null)
                __transform.gameObject.SetActive(isShow);
        }

        public void Destroy()
        {
            if (__transform != null)
                Object.Destroy(__transform.gameObject);

            __transform = null;
        }
    }
}
