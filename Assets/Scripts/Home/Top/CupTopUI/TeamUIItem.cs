/*
 * Fills one team row from a union entry; outside a ranking the place number is hidden but its text
 * is still written.
 */
using com.storm.message.friend;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战队一行: 名次(排行榜中), 图标, 名字, 人数, 总奖杯数
/// </summary>
public class TeamUIItem : MonoBehaviour
{
    public TextMeshProUGUI txt_Index;
    public Image img_Icon;
    public Text txt_Name;
    public TextMeshProUGUI txt_Num;
    public TextMeshProUGUI txt_Cup;

    public void Init(UnionMsgInfo info, int index, bool isRank)
    {
        txt_Index.gameObject.SetActive(isRank);
        txt_Index.text = (index + 1).ToString();
        string icon;
        // The ?? turns a null headId into an empty-string key; an id with no entry leaves the icon
        // unchanged.
        if (GameRoot.instance.TeamIconDic.TryGetValue(info.headId ?? "", out icon))
            img_Icon.sprite = Resources.Load<Sprite>(icon);
        txt_Name.text = info.name;
        // The limit shown is the local player's unionMaxNum, so 12 members with a limit of 30 read
        // "12/30".
        txt_Num.text = info.memberNum + "/" + GameRoot.instance.gamePlayer.unionMaxNum;
        txt_Cup.text = info.totalCup.ToString();
    }
}
