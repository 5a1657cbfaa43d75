/*
 * Reward cell that reuses the base icon and count display, then adds the name taken from the same
 * "type#id#count" string.
 */
using Logic;
using TMPro;

/// <summary>
/// 英雄/技能书奖励格: 货币格之外还显示名字
/// </summary>
public class MallHeroAndSkillUIItem : MallCurrencyUIItem
{
    public TextMeshProUGUI txt_Name;

    public override void InitMail(string attach, bool isExtract)
    {
        base.InitMail(attach, isExtract);
        txt_Name.text = CommMethod.GetRewardName(attach);
    }
}
