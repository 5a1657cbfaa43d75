/*
 * Parents an effect prefab under one of two bones on a role's SpineRole model. The "F_" bone is
 * used when the current animation name starts with "F", otherwise the "B_" bone. StartBind finds
 * both bones, then either starts an asynchronous load or passes a ready object straight on.
 * OnLoadResourceOK clones the prefab, applies any scale requested earlier, attaches the clone and
 * subscribes to animation starts, so the effect switches bones whenever a new animation begins.
 * Destroy unsubscribes, releases the loader and the clone, and clears loadOkHandler.
 */
using System;
using UnityEngine;

using Utils;
using Common;
using GameUtils;

namespace War.Actor.Impl
{
    /// <summary>
    /// 特效节点，可以绑定角色旋转、特效可设置大小
    /// 特效可通过StartBind方法绑定在演员上
    /// </summary>
    public class EffectNode
    {
        public delegate void OnLoadOK();
        /// <summary>
        /// Called once the clone exists and is attached. With the string overload of StartBind that
        /// happens after the async load; with the GameObject overload it happens before StartBind
        /// returns.
        /// </summary>
        public OnLoadOK loadOkHandler;

        private IRoleActor __roleActor;
        private AsyncSource __asyncSource;
        private Transform[] __bindNodes;
        private GameObject __simpleGameSource;

        /// <summary>
        /// Keeps a scale that was requested before the clone existed; OnLoadResourceOK applies it
        /// and then clears the flag.
        /// </summary>
        private bool __isSetScale;
        private Vector3 __localScale;

        public EffectNode()
        {
            __isSetScale = false;
            // The loader is created and wired to OnLoadResourceOK here, so StartBind only has to
            // call LoadRes.
            __asyncSource = new AsyncSource(GameRoot.instance);
            __asyncSource.loadCompleteHandler += OnLoadResourceOK;
        }

        private void OnLoadResourceOK(UnityEngine.Object asset)
        {
            // The asset is cloned, so the instance belongs to this node and is destroyed in
            // Destroy.
            __simpleGameSource = UnityEngine.Object.Instantiate(asset as GameObject);
            GameTools.ClientGameObjectCheck(__simpleGameSource);

            if (__isSetScale)
                __simpleGameSource.transform.localScale = __localScale;
            __isSetScale = false;

            // Index 0 holds the "F_" bone and index 1 the "B_" bone. Substring(0, 1) throws on an
            // empty animation name.
            SpineRole role = __roleActor.GetRoleTransform().GetComponent<SpineRole>();
            if (role.skeletonAnimation.AnimationName.Substring(0, 1) == "F")
                EngineTools.SetParent(__simpleGameSource.transform, __bindNodes[0], false,true);
            else
                EngineTools.SetParent(__simpleGameSource.transform, __bindNodes[1], false,true);

            // This subscription keeps the bone choice in step with later animations. Destroy
            // removes it only while the role transform still exists.
            role.startPlayHandler += OnSpineRoleStartPlay;
            if(loadOkHandler != null)
                loadOkHandler();
        }

        private void OnSpineRoleStartPlay(string animName)
        {
            if (animName.Substring(0, 1) == "F")
                EngineTools.SetParent(__simpleGameSource.transform, __bindNodes[0], false, true);
            else
                EngineTools.SetParent(__simpleGameSource.transform, __bindNodes[1], false, true);
        }

        /// <summary>
        /// Applies at once when the clone exists; otherwise stores the value for OnLoadResourceOK
        /// to apply.
        /// </summary>
        public void SetScale(Vector3 scale)
        {
            if (__simpleGameSource != null)
                __simpleGameSource.transform.localScale = scale;
            else
            {
                __isSetScale = true;
                __localScale = scale;
            }
        }

        public void StartBind(string resUrl,IRoleActor roleActor,string bindName)
        {
            __roleActor = roleActor;
            // With no role transform the method returns before loading anything, so no effect
            // appears and loadOkHandler never fires.
            if (__roleActor.GetRoleTransform() == null)
                return;

            __bindNodes = new Transform[2];

            GameObject roleGameObject = __roleActor.GetRoleTransform().gameObject;

            GameObject bone = EngineTools.FindGameObjectByName(roleGameObject, "F_" + bindName);
            __bindNodes[0] = bone.transform;

            bone = EngineTools.FindGameObjectByName(roleGameObject, "B_" + bindName);
            __bindNodes[1] = bone.transform;


            __asyncSource.LoadRes(resUrl);
        }

        /// <summary>
        /// Requires the role transform to exist. res is cloned by OnLoadResourceOK, so the passed
        /// object stays the caller's.
        /// </summary>
        public void StartBind(GameObject res, IRoleActor roleActor, string bindName)
        {
            __roleActor = roleActor;

            __bindNodes = new Transform[2];

            GameObject roleGameObject = __roleActor.GetRoleTransform().gameObject;

            GameObject bone = EngineTools.FindGameObjectByName(roleGameObject, "F_" + bindName);
            __bindNodes[0] = bone.transform;

            bone = EngineTools.FindGameObjectByName(roleGameObject, "B_" + bindName);
            __bindNodes[1] = bone.transform;

            OnLoadResourceOK(res);
        }

        /// <summary>
        /// StartBind must have been called first, because __roleActor is used unconditionally. The
        /// loader and the clone are released only if present, so calling Destroy before a load
        /// completes is handled.
        /// </summary>
        public void Destroy()
        {
            if(__roleActor.GetRoleTransform() != null)
            {
                SpineRole role = __roleActor.GetRoleTransform().GetComponent<SpineRole>();
                role.startPlayHandler -= OnSpineRoleStartPlay;
            }

            if(__asyncSource != null)
            {
                __asyncSource.Destroy();
                __asyncSource = null;
            }

            if(__simpleGameSource != null)
            {
                UnityEngine.Object.Destroy(__simpleGameSource);
                __simpleGameSource = null;
            }

            loadOkHandler = null;
        }
    }
}
