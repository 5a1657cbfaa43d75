/*
 * Shows a pooled bullet travelling on a vertical parabola. OnStart instantiates the model, puts it
 * at the bullet's position and derives the launch speed from the bullet's lifetime. Each OnMove
 * then advances local time by one logic step, overrides y with the arc height, and interpolates
 * the model there. OnCancel destroys the model.
 */
using UnityEngine;
using GameUtils;
using Common;
using War.AttackorScript.Bullet;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            //抛物线形弹道
            public class ParabolaBulletActor : BulletActorBase
            {

                float __initSpeed;
                /// <summary>
                /// Fixed gravity; combined with __initSpeed = 4.9 × lastTime, the height is 0 at
                /// time 0 and again at lastTime.
                /// </summary>
                float __aSpeed;
                float __currentTime;

                GameObject __gameSource;
                public ParabolaBulletActor(WarLogic mainLogic , int bulletIndex) : base(mainLogic, bulletIndex)
                {

                }


                public override void OnStart(string resUrl)
                {
                    base.OnStart(resUrl);
                    // "-1" means no model is loaded for this bullet.
                    if (resUrl == "-1")
                        return;
                    __gameSource = GameTools.GetResource<GameObject>(resUrl);
                    GameTools.ReplaceShaderForAssetBundles(__gameSource);
                    GameTools.ClientGameObjectCheck(__gameSource);
                    __gameSource = Object.Instantiate<GameObject>(__gameSource);


                    var bullet = __mainLogic.skillManager.skillAttackorPool[__bulletIndex] as TargetPositionBullet;
                    __moveController = __gameSource.AddComponent<RoleInterpolation>();
                    __moveController.totalTime = GameRoot.instance.constantDefine.logicElapse;
                    __moveController.SetPosition(bullet.position);
                    __aSpeed = -9.8f;
                    // For example, lastTime 2 gives __initSpeed 9.8. At t = 1 the height is 9.8 −
                    // 4.9 = 4.9, and at t = 2 it is back to 0.
                    __initSpeed = -0.5f * __aSpeed * bullet.lastTime.toRoundFloat();
                    __currentTime = 0;

                }

                public override void OnMove(Vector3 position)
                {
                    base.OnMove(position);
                    if (__moveController == null) return;
                    // Adds one logic step per call, so the arc assumes OnMove runs once per logic
                    // step; y is set absolutely rather than offset from the start.
                    __currentTime += __moveController.totalTime;
                    position.y = __initSpeed * __currentTime + 0.5f * __aSpeed * __currentTime * __currentTime;
                    if (__moveController != null)
                    {
                        // Turning toward the new point before moving keeps the model pointed along
                        // its path.
                        __gameSource.transform.LookAt(position);
                        __moveController.Move(position);
                    }
                }

                public override void OnCancel()
                {
                    if (__gameSource != null)
                    {
                        Object.Destroy(__gameSource);
                        __gameSource = null;
                    }
                    base.OnCancel();
                }
            }
        }
    }
}
