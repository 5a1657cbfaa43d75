/*
 * Adds a UI Text label to an indexed toggle item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class ActivityLabelItem : Common.CommonIndexToggleItem
    {
        public Text uiLabel;
    }
}
