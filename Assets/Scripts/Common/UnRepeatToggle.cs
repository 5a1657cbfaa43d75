/*
 * Base for toggle cells. Awake takes the Toggle on the same object and routes its value changes to
 * the virtual OnChangedValueHandler, which does nothing here. isEnable reads and writes
 * interactable, so it needs Awake to have run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    /// <summary>
    /// 开关格子的基类：同一物体上的 Toggle 每次值改变只通知一次 OnChangedValueHandler；isEnable 为能否点击
    /// </summary>
    public class UnRepeatToggle : MonoBehaviour
    {
        protected Toggle toggle;

        public bool isEnable
        {
            get { return toggle.interactable; }
            set { toggle.interactable = value; }
        }

        protected virtual void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnChangedValueHandler);
        }

        protected virtual void OnChangedValueHandler(bool isChanged)
        {
        }
    }
}
