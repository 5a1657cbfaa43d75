/*
 * Passes pointer events received by the guide panel on to the objects beneath it. This happens
 * only while the panel is running and the pointer is inside the click area. It raycasts everything
 * at the pointer, skips the panel's own GameObject, and runs the handler up each hit's hierarchy
 * in the order EventSystem returns. It stops at the first hierarchy that handles the event.
 * Outside the area, or while stopped, the event goes no further.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;



namespace BeginnerGuide
{
    public class GuidePannelEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [HideInInspector]
        public RectTransform uiMaskNode;
        [HideInInspector]
        public bool isRunning = false;
        private List<RaycastResult> __raycastResults = null;
        private void Awake()
        {
            __raycastResults = new List<RaycastResult>();
            isRunning = false;
        }
        private void PorcessEvent<T>(PointerEventData eventData, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (!isRunning)
                return;
            if (!RectTransformUtility.RectangleContainsScreenPoint(uiMaskNode, eventData.pointerCurrentRaycast.screenPosition, GameRoot.instance.uiCamera))
                return;
            // Cleared so that hits from the previous event do not remain in the reused list.
            __raycastResults.Clear();
            EventSystem.current.RaycastAll(eventData, __raycastResults);

            GameObject btn = gameObject;
            for (int i = 0; i < __raycastResults.Count; i++)
            {
                if (btn != __raycastResults[i].gameObject)
                {
                    // ExecuteHierarchy returns the object that handled the event, or null. A
                    // non-null result ends the loop, so only one target receives the event.
                    if (ExecuteEvents.ExecuteHierarchy(__raycastResults[i].gameObject, eventData, functor))
                        break;
                }
            }
        }
        public void OnPointerEnter(PointerEventData eventData)
        {
            PorcessEvent(eventData, ExecuteEvents.pointerEnterHandler);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PorcessEvent(eventData, ExecuteEvents.pointerExitHandler);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            PorcessEvent(eventData, ExecuteEvents.pointerClickHandler);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            PorcessEvent(eventData, ExecuteEvents.pointerDownHandler);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            PorcessEvent(eventData, ExecuteEvents.pointerUpHandler);
        }
    }
}
