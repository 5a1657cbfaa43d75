/*
 * Battle controls that turn joystick and skill-button input into frame-input calls. Pressing on
 * the joystick starts moving, dragging sends a facing angle and moves the thumb, and releasing
 * recenters the thumb and stops moving. Init must supply the frame input first. Skill and move
 * input is dropped while the client mode has UI disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using War.ClientMode.FrameInput;

namespace War.UI
{
    /// <summary>
    /// 战斗操作界面：摇杆（按下开始移动，拖动改变朝向，抬起停止）和技能按钮，操作交给帧输入
    /// </summary>
    public class WarTinyButtonUI : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public const string RES_NAME = "UI/War/WarTinyButtonUI";

        /// <summary>
        /// 摇杆底盘（中心为原点）和摇杆点
        /// </summary>
        public RectTransform uiJoystick;
        public RectTransform uiJoystickThumb;
        public float joystickRadius = 60f;

        private IWarFrameInput __frameInput;

        public static WarTinyButtonUI Create()
        {
            return Instantiate(Resources.Load<WarTinyButtonUI>(RES_NAME), GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
        }

        /// <summary>
        /// 操作通过战斗服连接发出
        /// </summary>
        public void Init(IWarFrameInput frameInput)
        {
            __frameInput = frameInput;
        }

        /// <summary>
        /// 技能按钮（按钮事件参数为技能包的格子：0 普攻，1 英雄技，2 道具技能）
        /// </summary>
        public void OnSkillClick(int index)
        {
            if (__IsEnable()) __frameInput.OnSkillInput(index);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (__IsEnable() && __IsJoystick(eventData)) __frameInput.BeginMove();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!__IsEnable() || !__IsJoystick(eventData)) return;
            // Direction is measured in screen pixels from the joystick centre. A pointer less than
            // one pixel from the centre sends nothing.
            Vector2 direction = eventData.position - (Vector2)uiJoystick.position;
            if (direction.magnitude < 1f) return;
            // Atan2(x, y) measures clockwise from screen up: straight up gives 0, right gives 90
            // and left gives -90.
            __frameInput.Move(Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg);
            // The thumb follows the finger but stops at joystickRadius from the centre.
            uiJoystickThumb.localPosition = Vector2.ClampMagnitude(direction, joystickRadius);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Release does not check __IsEnable, so a move started before the UI was disabled is
            // still ended.
            if (!__IsJoystick(eventData)) return;
            uiJoystickThumb.localPosition = Vector3.zero;
            if (__frameInput != null) __frameInput.EndMove();
        }

        private bool __IsEnable()
        {
            GameWarSystem warSystem = GameWarSystem.GetWarSystem();
            return __frameInput != null && warSystem != null && warSystem.clientMode.isUIEnable;
        }

        private bool __IsJoystick(PointerEventData eventData)
        {
            // Walks up from the pressed object, so a press on the joystick or any of its children
            // counts.
            for (Transform t = eventData.pointerPressRaycast.gameObject.transform; t != null; t = t.parent)
            {
                if (t == uiJoystick) return true;
            }
            return false;
        }
    }
}
