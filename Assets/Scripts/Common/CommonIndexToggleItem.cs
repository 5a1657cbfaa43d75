/*
 * Forwards a Toggle's value change as this item's index, but only when the toggle turns on.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 带下标的页签项: 页签选中时以其下标通知
    /// </summary>
    public class CommonIndexToggleItem : MonoBehaviour
    {
        public int index;
        public ItemIndexHandler onSelect;

        /// <summary>
        /// 页签(Toggle)状态变化
        /// </summary>
        public void OnValueChanged(bool isOn)
        {
            // Turning off is ignored, and so is a change with no handler set.
            if (isOn && onSelect != null)
                onSelect(index);
        }
    }
}
