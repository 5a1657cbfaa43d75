using Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 货币/道具奖励格: 图标与数量
/// </summary>
public class MallCurrencyUIItem : MonoBehaviour
{
    public Image img_Icon;
    public TextMeshProUGUI txt_CurrencyNum;
    /// <summary>
    /// 已领取标记
    /// </summary>
    public GameObject obj_No;

    /// <summary>
    /// 显示奖励"类型#id#数量": 图标, "x数量"; 已领取时显示"已领取"与标记
    /// </summary>
    public virtual void InitMail(string attach, bool isExtract)
    {
        img_Icon.sprite = CommMethod.GetRewardSprite(attach);
        // attach needs at least three '#' parts, or [2] throws. Claimed rewards show language text
        // 139040 instead of the count.
        txt_CurrencyNum.text = isExtract ? CommMethod.GetStrLanguage(139040) : "x" + attach.Split('#')[2];
        obj_No.SetActive(isExtract);
    }
}
