/*
 * Dims the screen with a shader-driven circular cutout that shrinks onto a target RectTransform,
 * and places a finger marker and a click area over the target. __Show finds the target's center
 * and half-diagonal in the UI root's local space. It starts the cutout radius at the farthest root
 * corner, and Update eases that radius down to the half-diagonal with SmoothDamp. Awake hands the
 * click area to GuidePannelEvent, which forwards pointer events only inside it and only while a
 * target is set. ResetDelayShow hides the panel's alpha and the finger during the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PFUI;

namespace BeginnerGuide
{
    public class GuidePannelAnim : TUINode<GuidePannelAnim>
    {
        public const string RES_NAME = "UI/Teaching/GuidePannel";
        public RectTransform uiClickNode;
        public GameObject fingerNode;
        /// <summary>
        /// Smooth time passed to SmoothDamp, which sets roughly how long the cutout takes to close
        /// on the target.
        /// </summary>
        public float totalAnimTime;//动画需要时长


        private GuidePannelEvent __pannelEvent = null;
        private RectTransform __target;
        private Material __renderMaterial;
        /// <summary>
        /// Half the target's diagonal in UI root local units; the cutout shrinks to this radius.
        /// </summary>
        private float __radius;
        /// <summary>
        /// Current cutout radius written to the material's _Silder. It starts at the distance to
        /// the farthest root corner.
        /// </summary>
        private float __currentDistance;//当前距离
        /// <summary>
        /// Velocity that SmoothDamp carries between frames; it is reset to 0 on each show.
        /// </summary>
        private float __currentYVelocity;//y方向速度

        private Image __uiImageNode = null;
        /// <summary>
        /// The Image's alpha as set on the prefab. Each show restores it after DelayShow has set
        /// the alpha to 0.
        /// </summary>
        private float __initAlpha;

        

        private List<RaycastResult> __raycastResults = null;
        
        public static GuidePannelAnim Create(RectTransform rcAttachNode, float dealyTime = 0.1f)
        {
            GuidePannelAnim ret = UINodeSystem.instance.CreateUINode<GuidePannelAnim>(GuidePannelAnim.RES_NAME);
            ret.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Top_Hierarchy), false);
            // A null node leaves the panel created but neither shown nor forwarding input.
            // GuideStep uses this to build a hidden panel ahead of time.
            if (rcAttachNode == null)
            {
                return ret;
            }
            else
            {
                // A delay of zero or less shows the panel at once without starting a coroutine.
                if (dealyTime<=0)
                    ret.ResetShow(rcAttachNode);
                else
                    ret.ResetDelayShow(rcAttachNode, dealyTime);
                return ret;
            }
        }

        private void Awake()
        {
            // Requires an Image and a GuidePannelEvent on the same GameObject.
            __uiImageNode = gameObject.GetComponent<Image>();
            __initAlpha = __uiImageNode.color.a;
            __renderMaterial = __uiImageNode.material;
            __raycastResults = new List<RaycastResult>();
            __pannelEvent = gameObject.GetComponent<GuidePannelEvent>();
            __pannelEvent.uiMaskNode = uiClickNode;
        }

        void SetAlpha(float alpha)
        {
            Color aColor = __uiImageNode.color;
            aColor.a = alpha;
            __uiImageNode.color = aColor;
        }

        IEnumerator DelayShow(RectTransform target,float delayTime)
        {
            SetAlpha(0);
            fingerNode.SetActive(false);
            yield return new WaitForSeconds(delayTime);
            __Show(target);
        }

        void __Show(RectTransform target)
        {
            SetAlpha(__initAlpha);
            __target = target;
            // Input forwarding is on only while there is a target.
            __pannelEvent.isRunning = __target != null;
            if (__target == null)
                return;
            //世界坐标
            Vector3[] corners = new Vector3[4];
            __target.GetWorldCorners(corners);
            
            //获取节点高度
            __radius = Vector2.Distance(World2RectTransform(GameRoot.instance.uiRoot, corners[0]), World2RectTransform(GameRoot.instance.uiRoot, corners[2])) * 0.5f;

            //获取屏幕向量
            Vector2 screenVec = new Vector2(corners[3].x - corners[0].x, corners[1].y - corners[0].y);
            uiClickNode.position = target.position;
            uiClickNode.sizeDelta = __target.sizeDelta;

            //获取节点中心点
            Vector2 center = World2RectTransform(GameRoot.instance.uiRoot, new Vector3(corners[0].x + screenVec.x * 0.5f, corners[0].y + screenVec.y * 0.5f, 0));
            Vector3 otherCenter = new Vector3(center.x, center.y, 0);
            //设置中心点
            __renderMaterial.SetVector("_Center", new Vector4(center.x, center.y, 0, 0));
            __currentDistance = 0;
            __currentYVelocity = 0;

            // Reuses the array for the root's corners. The largest distance from the center to any
            // corner becomes the start radius, so the first frame shows the whole root.
            GameRoot.instance.uiRoot.GetWorldCorners(corners);
            for (int i = 0; i < corners.Length; i++)
                __currentDistance = Mathf.Max(Vector3.Distance(World2RectTransform(GameRoot.instance.uiRoot, corners[i]), otherCenter), __currentDistance);
            __renderMaterial.SetFloat("_Silder", __currentDistance);

            fingerNode.transform.position = __target.position;
            fingerNode.SetActive(true);
        }

        public void ResetDelayShow(RectTransform target, float delayTime=0.1f)
        {
            ShowUI(true);
            StartCoroutine(DelayShow(target, delayTime));
        }

        public void ResetShow(RectTransform target)
        {
            ShowUI(true);
            __Show(target);
        }
        private void Update()
        {
            if (__target == null)
                return;
            float a = Mathf.SmoothDamp(__currentDistance, __radius, ref __currentYVelocity,totalAnimTime);
            // Skips the material write once the value stops changing.
            if(!Mathf.Approximately(a, __currentDistance))
            {
                __currentDistance = a;
                __renderMaterial.SetFloat("_Silder", __currentDistance);
            }
        }
        /// <summary>
        /// Converts a world point to the UI camera's screen space and then to a local point in the
        /// given rect, so all center and radius math uses one space.
        /// </summary>
        Vector2 World2RectTransform(RectTransform uiTransform, Vector3 world)
        {
            Vector2 temp = Vector2.zero;
            world = GameRoot.instance.uiCamera.WorldToScreenPoint(world);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(uiTransform, world, GameRoot.instance.uiCamera, out temp);
            return temp;
        }
    }
}
