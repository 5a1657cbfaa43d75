/*
 * Places a teleport point model at a position and scales it by radius. Destroy removes the model
 * after the base cleanup.
 */
using UnityEngine;

namespace War.Actor.Impl
{
    /// <summary>
    /// 传送点的表现：在位置上放传送点模型，按半径缩放
    /// </summary>
    public class TranslatePointActor : ActorBase, ITranslatePointActor
    {
        GameObject __gameSource;

        public TranslatePointActor(string resUrl, Vector3 position, float radius)
        {
            __gameSource = Object.Instantiate(GameUtils.GameTools.GetResource<GameObject>(resUrl));
            __gameSource.transform.position = position;
            // Only x and z scale with the radius, at 0.2 per unit: a radius of 5 gives a scale of
            // 1 on both axes. The height stays at 1.
            __gameSource.transform.localScale = new Vector3(radius * 0.2f, 1, radius * 0.2f);
            // The object is also added to the client mode's list of objects destroyed at game end.
            GameWarSystem.GetWarSystem().clientMode.gameEndDestroyObjects.Add(__gameSource);
        }

        public override void Destroy()
        {
            base.Destroy();
            if (__gameSource != null)
            {
                Object.Destroy(__gameSource);
                __gameSource = null;
            }
        }
    }
}
