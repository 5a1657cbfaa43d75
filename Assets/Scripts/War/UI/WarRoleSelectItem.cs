/*
 * Gives a role selection list item that raises roleItemClickedEvent with its own index when its
 * selection changes to true.
 */
using PFUI;
using UnityEngine;
using UnityEngine.UI;

namespace War.UI
{
    public class WarRoleSelectItem : MonoBehaviour
    {
        [HideInInspector]
        public int index;

        public Image uiHeroImage;
        public Text uiHeroName;
        public OnRoleItemClicked roleItemClickedEvent;

        public delegate void OnRoleItemClicked(int index);

        public void OnItemChanged(bool changed)
        {
            // Only a true value raises the event. A change to false is ignored, and so is a change
            // with no subscriber.
            if (changed && roleItemClickedEvent != null)
                roleItemClickedEvent(index);
        }
    }
}
