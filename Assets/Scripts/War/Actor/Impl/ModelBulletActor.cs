/*
 * Gives a bullet attackor a visible model that follows its logic position. OnStart subscribes to
 * the attackor's hit event and then, unless the URL is "-1", loads the prefab, prepares it,
 * instantiates a copy and attaches a RoleInterpolation that spreads each move over one logic step.
 * OnMove turns the model toward each new logic position and interpolates to it. A hit or a cancel
 * destroys the model, and a hit also spawns the configured hit effect at the attackor's position.
 */
using UnityEngine;
using GameUtils;
using Common;
using War.AttackorScript.Bullet;

namespace War.Actor.Impl
{
    /// <summary>
    /// 模型子弹attackor
    /// </summary>
    public class ModelBulletActor : BulletActorBase
    {
        GameObject __gameSource;

        public ModelBulletActor(WarLogic mainLogic, int bulletIndex)
            : base(mainLogic, bulletIndex)
        {

        }

        public override void OnStart(string resUrl)
        {
            base.OnStart(resUrl);

            SkillBulletAttackor attackor = __mainLogic.skillManager.skillAttackorPool[__bulletIndex] as SkillBulletAttackor;
            if (attackor == null)
                return;
            // This subscription comes before the "-1" check, so a bullet with no model still
            // handles hits and spawns its hit effect.
            attackor.hitTargetRoleHandler += OnHitTargetRole;

            //如果资源URl为-1，则不加载资源
            if(resUrl=="-1")
                return;

            __gameSource = GameTools.GetResource<GameObject>(resUrl);
            GameTools.ReplaceShaderForAssetBundles(__gameSource);
            GameTools.ClientGameObjectCheck(__gameSource);

            // Until this line the field holds the loaded template, which is what gets the shader
            // and client checks; from here on it holds the scene instance, which is what later
            // gets destroyed.
            __gameSource = GameObject.Instantiate(__gameSource);

            __moveController = __gameSource.AddComponent<RoleInterpolation>();
            __moveController.totalTime = GameRoot.instance.constantDefine.logicElapse;

            __moveController.SetPosition(attackor.position);
        }

        public override void OnMove(Vector3 position)
        {
            base.OnMove(position);

            // This is null when no model was created, and OnMove then runs only the base logic.
            if (__moveController != null)
            {
                __gameSource.transform.LookAt(position);
                __moveController.Move(position);
            }
        }

        void OnHitTargetRole(int bulletIndex, int targetRoleIndex)
        {
			if(__gameSource != null)
			{
				GameObject.Destroy(__gameSource);
				__gameSource = null;
			}	

			OnDestroy();

			SkillBulletAttackor attackor = __mainLogic.skillManager.skillAttackorPool[__bulletIndex] as SkillBulletAttackor;
			if(attackor!=null && attackor.config.hitEffect != "-1")
				AutoReleaseObject.Create(attackor.config.hitEffect, attackor.config.hitEffectKeepTime, attackor.position);
        }

        public override void OnCancel()
        {
            if (__gameSource != null)
            {
                GameObject.Destroy(__gameSource);
                __gameSource = null;
            }
            base.OnCancel();
        }
    }
}
