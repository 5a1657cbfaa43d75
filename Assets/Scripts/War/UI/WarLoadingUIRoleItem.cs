/*
 * Shows one role's entry on the loading screen. SetProgress sets the fill of the progress bar and
 * a whole-number percent text, and Awake resets both to 0%.
 */
using UnityEngine;
using UnityEngine.UI;

namespace War.UI
{
    /// <summary>
    ///显示每一个角色的数据;
    /// </summary>
    public class WarLoadingUIRoleItem : MonoBehaviour
    {
        public Image uiRoleImage;
        public Image uiLevelImage;
        public Text uiRoleName;
        public Text uiRoleGonghui;
        public Text uiRoleLevel;
        public Image uiLoadingProgress;
        public Image uiframeImage;
        public Text uiLoadingText;
        public Text uiPlayerName;
        public Image uiRolePortraitImage;


        void Awake()
        {
            SetProgress(0f);
        }

        public void SetProgress(float loadingProgress)
        {
            uiLoadingProgress.fillAmount = loadingProgress;
            // Progress is expected as 0 to 1. For example, 0.456 shows "46%".
            uiLoadingText.text = Mathf.RoundToInt(loadingProgress * 100f) + "%";
        }
    }
}
