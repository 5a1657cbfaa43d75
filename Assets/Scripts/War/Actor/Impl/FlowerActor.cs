/*
 * A flag actor for a neutral flower bed. It is built with camp -1 and switches between red and
 * blue Spine models when the owning camp changes. Blue is shown when the owner is the local client
 * player's camp. Each handler updates the model first, then runs the base flag logic.
 */
using UnityEngine;
using Common;

namespace War.Actor.Impl
{
    /// <summary>
    /// Boss模式的花坛：没有所属阵营的旗子，占领完成后换成占领方的颜色（蓝为自己阵营）
    /// </summary>
    public class FlowerActor : FlagActor, IFlowerActor
    {
        /// <summary>
        /// Camp -1 marks the bed as having no owner. The two flower prefabs take the place of the
        /// flag's two camp prefabs.
        /// </summary>
        public FlowerActor(Vector3 position, float radius, string redFlowerPrefab, string blueFlowerPrefab, string spritePrefab, float[] initRotates, float rotateSpeed)
            : base(position, -1, radius, redFlowerPrefab, blueFlowerPrefab, spritePrefab, initRotates, rotateSpeed)
        {
        }

        void IFlowerActor.OnReset()
        {
            // Hides whichever model is currently shown before the base reset runs.
            if (__currentSpineRole != null)
                __currentSpineRole.gameObject.SetActive(false);
            OnReset();
        }

        void IFlowerActor.OnOwnerCampChanged(int ownerCamp)
        {
            // The comparison is against the local client's camp, so the same owner can look blue
            // on one client and red on another.
            SpineRole campRole = ownerCamp == GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp ? __blueflowerRole : __redFlowerRole;
            if (campRole != __currentSpineRole)
            {
                // Hides the old model before showing the new one, so only one model is active at a
                // time.
                __currentSpineRole.gameObject.SetActive(false);
                __currentSpineRole = campRole;
                campRole.gameObject.SetActive(true);
            }
            OnOwnerCampChanged(ownerCamp);
        }
    }
}
