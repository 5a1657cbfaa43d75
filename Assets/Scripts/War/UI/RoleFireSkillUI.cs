/*
 * Skill cast marker above a role. SetLastTime records the full duration, then SetCurrentTime shows
 * the remaining share, e.g. 1.5 of 3 gives 0.5. A duration of 0 leaves the bar empty.
 */
using UnityEngine.UI;

namespace War.UI
{
    /// <summary>
    /// 角色头顶的技能释放提示：技能图标和倒计时
    /// </summary>
    public class RoleFireSkillUI : WorldUI
    {
        public Image uiIcon;
        public Image uiFill;

        private float __lastTime;

        public void SetLastTime(float lastTime)
        {
            __lastTime = lastTime;
            SetCurrentTime(lastTime);
        }

        public void SetCurrentTime(float currentTime)
        {
            uiFill.fillAmount = __lastTime > 0 ? currentTime / __lastTime : 0;
        }
    }
}
