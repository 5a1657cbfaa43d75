/*
 * Shows a double-score badge for the Boss mode. Create instantiates the prefab under the main UI
 * layer, Init hides the badge and subscribes it to the mode's scoreExternalTimeHandler, and
 * OnDestroy unsubscribes. Once shown, nothing here hides it again.
 */
using UnityEngine;
using War.GameMode;

namespace War.UI
{
    /// <summary>
    /// 双倍积分标志：Boss玩法进入双倍积分时间后显示
    /// </summary>
    public class DoubleScoreUILogic : MonoBehaviour
    {
        public const string RES_NAME = "UI/War/DoubleScoreUI";

        public GameObject uiDoubleScore;

        private BossGameMode __mode;

        public static DoubleScoreUILogic Create()
        {
            return Instantiate(Resources.Load<DoubleScoreUILogic>(RES_NAME), GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
        }

        public void Init(BossGameMode mode)
        {
            __mode = mode;
            uiDoubleScore.SetActive(false);
            mode.scoreExternalTimeHandler += OnDoubleScoreStart;
        }

        private void OnDoubleScoreStart()
        {
            uiDoubleScore.SetActive(true);
        }

        private void OnDestroy()
        {
            if (__mode != null) __mode.scoreExternalTimeHandler -= OnDoubleScoreStart;
        }
    }
}
