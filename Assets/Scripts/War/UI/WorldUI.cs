/*
 * Keeps a UI object over a world transform. In LateUpdate, after movement updates, it maps
 * attachTransform's world position into UI space through the UI camera and adds offset. Nothing
 * moves while attachTransform is null. The cameras and own transform are cached in Start, so
 * subclasses overriding Start or LateUpdate must call the base method.
 */
using UnityEngine;
using GameUtils;

namespace War.UI
{
    public class WorldUI : MonoBehaviour
    {
        private Camera __uiCamera;
        private Camera __mainCamera;
        private Transform __transform;
        [HideInInspector]
        public Transform attachTransform;
        [HideInInspector]
        public Vector3 offset;

        protected virtual void Start()
        {
            __uiCamera = GameRoot.instance.uiCamera;
            __mainCamera = Camera.main;
            __transform = transform;
        }
        protected virtual void LateUpdate()
        {
            if (attachTransform == null) return;
            __transform.position = Utils.EngineTools.GetUIPositionFromWorldPosition(attachTransform.position, __uiCamera, null) + offset;
        }
    }
}
