/*
 * Shows a skill attackor's visual effect and drives its trigger and removal, looking the attackor
 * up again by its pool index at each step. OnStart records the index and target position, hooks
 * the async load callback, and starts loading the model unless its URL is "-1". OnResourceLoadOK
 * then instantiates the loaded prefab at that position. OnTrigger hands the attackor to
 * TerrainItemActorHelper, and OnRemove tears down the instance and loader before spawning an
 * optional removal effect at the same spot.
 */
using UnityEngine;
using Table;
using Common;
using GameUtils;
using War.AttackorScript.TrapEffect;


namespace War.Actor.Impl
{
    /// <summary>
    /// 只有特效的actor对象
    /// </summary>
    public class EffectActor : IEffectActor
    {
        GameObject __gameSource;
        int __attackorIndex;
        Vector3 __targetPosition;
        /// <summary>
        /// Owned by this actor: it is created in the constructor, then destroyed and cleared in
        /// OnRemove.
        /// </summary>
        AsyncSource __asynSource;
		SkillAttackorManager __attackorManager;
		WarLogic __mainLogic;

		public EffectActor(SkillAttackorManager attackorManager, WarLogic mainLogic)
        {
			__attackorManager = attackorManager;
            __asynSource = new AsyncSource(GameRoot.instance);
			__mainLogic = mainLogic;
        }

        public void OnStart(int effectAttackorIndex)
        {
            __attackorIndex = effectAttackorIndex;
            EffectAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as EffectAttackor;
            if (attackor != null)
            {
                // The position is captured once here, and both the model and the removal effect in
                // OnRemove are placed at it.
                __targetPosition = attackor.position;
                __asynSource.loadCompleteHandler += OnResourceLoadOK;
                if (attackor.skillItemConfig.modelRes != "-1")
                    __asynSource.LoadRes(attackor.skillItemConfig.modelRes);
            }
        }

        public void OnTrigger()
        {
            EffectAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as EffectAttackor;
			TerrainItemActorHelper.OnTrigger(__mainLogic, attackor);
        }

        void OnResourceLoadOK(Object asset)
        {
            // The attackor is fetched again rather than cached; if the slot no longer holds an
            // EffectAttackor, the loaded asset is not instantiated.
            EffectAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as EffectAttackor;
            if (attackor != null)
            {
                __gameSource = GameObject.Instantiate(asset as GameObject);
                GameTools.ClientGameObjectCheck(__gameSource);

                __gameSource.transform.position = __targetPosition;
            }
        }

        public void OnRemove()
        {
            if (__gameSource != null)
            {
                GameObject.Destroy(__gameSource);
                __gameSource = null;
            }

            if (__asynSource != null)
            {
                __asynSource.Destroy();
                __asynSource = null;
            }

            // The cleanup above runs first, and this effect is spawned even when the model never
            // loaded; its lifetime is removeEffectKeepTime rounded to float.
            EffectAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as EffectAttackor;
            if (attackor != null)
            {
                if(attackor.skillItemConfig.removeEffectUrl != "-1")
                    AutoReleaseObject.Create(attackor.skillItemConfig.removeEffectUrl, attackor.skillItemConfig.removeEffectKeepTime.toRoundFloat(), __targetPosition);
            }
        }
    }
}
