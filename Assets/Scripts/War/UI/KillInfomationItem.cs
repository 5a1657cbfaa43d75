/*
 * A component exposing one editor-assigned Image slot for an item's icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace War.UI
{
    public class KillInfomationItem : MonoBehaviour
    {
        public Image uiKillIcon;
    }
}
