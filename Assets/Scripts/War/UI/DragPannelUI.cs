/*
 * Full-screen drag panel that pans the main camera across the battlefield.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace War.UI
{
    /// <summary>
    /// 死亡时全屏的拖动面板：拖动移动战斗相机查看战场
    /// </summary>
    public class DragPannelUI : MonoBehaviour, IDragHandler
    {
        public const string RES_NAME = "UI/War/DragPannelUI";

        /// <summary>
        /// 屏幕像素到世界距离
        /// </summary>
        public float dragScale = 0.02f;

        public static DragPannelUI Create()
        {
            return Instantiate(Resources.Load<DragPannelUI>(RES_NAME), GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy), false);
        }

        public void OnDrag(PointerEventData eventData)
        {
            Camera camera = Camera.main;
            // Screen x moves world x and screen y moves world z, subtracted so the view follows
            // the finger. With dragScale 0.02, a 50-pixel drag to the right moves the camera 1
            // unit left.
            if (camera != null) camera.transform.position -= new Vector3(eventData.delta.x, 0, eventData.delta.y) * dragScale;
        }
    }
}
