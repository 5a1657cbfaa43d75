/*
 * A selectable icon cell made by Create, which copies a prefab and fills in its sprite, index and
 * toggle group. When its state turns on, the cell calls clickHandler with its index unless
 * dispatch is off, and it scales to trueScale when isTrueScale is set. Turning off restores unit
 * scale. SetIsOnWithNoEvent changes the toggle while isDispatchEvent is false, so any handler run
 * during that assignment sees dispatch off.
 */
using System;

namespace WarSelectRole
{
    public class WarMatchOrDanSelectItem : Common.UnRepeatToggle
    {
        public delegate void OnItemClick(int index);

        public OnItemClick clickHandler;

        /// <summary>
        /// UI下标
        /// </summary>
        [UnityEngine.HideInInspector]
        public int index;
        /// <summary>
        /// 是否触发事件
        /// </summary>
        [UnityEngine.HideInInspector]
        public bool isDispatchEvent;
        /// <summary>
        /// When false, turning on leaves the scale unchanged, but turning off still resets it to
        /// one.
        /// </summary>
        [UnityEngine.HideInInspector]
        public bool isTrueScale;
        /// <summary>
        /// UI格子图片
        /// </summary>
        public UnityEngine.UI.Image uiIcon;
        /// <summary>
        /// Scale applied on selection; new Vector3(x, y) sets z to 0.
        /// </summary>
        public float trueScale;
        //缩放时间计时器
        private float __currentPlayTime;

        public static WarMatchOrDanSelectItem Create(UnityEngine.Sprite icon, int index, WarMatchOrDanSelectItem itemSource
            , UnityEngine.UI.ToggleGroup toggleGroup)
        {
            // Instantiate copies the prefab's game object with this component; no parent is set
            // here.
            WarMatchOrDanSelectItem cell = UnityEngine.Object.Instantiate(itemSource);
            cell.Fill(icon, index, toggleGroup);
            return cell;
        }

        protected override void Awake()
        {
            base.Awake();
            isDispatchEvent = true;
            isTrueScale = true;
            __currentPlayTime = -1;
        }

        /// <summary>
        /// 设置选中状态，不触发事件
        /// </summary>
        /// <param name="isOn"></param>
        public void SetIsOnWithNoEvent(bool isOn)
        {
            // The current flag is saved and restored, so a caller's own setting survives the call.
            bool isEvent = isDispatchEvent;
            isDispatchEvent = false;
            toggle.isOn = isOn;
            isDispatchEvent = isEvent;
        }

        /// <summary>
        /// Protected so subclasses can fill the cell; a null group leaves the toggle outside any
        /// toggle group.
        /// </summary>
        protected void Fill(UnityEngine.Sprite icon, int index, UnityEngine.UI.ToggleGroup toggleGroup)
        {
            uiIcon.sprite = icon;
            this.index = index;
            toggle.group = toggleGroup;
        }

        protected override void OnChangedValueHandler(bool isChanged)
        {
            if (isChanged)
            {
                if (isDispatchEvent && clickHandler != null)
                    clickHandler(index);
                if (isTrueScale)
                    transform.localScale = new UnityEngine.Vector3(trueScale, trueScale);
            }
            else
                transform.localScale = UnityEngine.Vector3.one;
        }
    }
}
