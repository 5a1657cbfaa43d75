/*
 * Fills one cup-ranking row from a player rank entry. The zero-based index is shown as a one-based
 * place, and the head id picks a sprite from the head table.
 */
using com.storm.message.player;
using Table;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖杯榜的一行: 名次, 头像, 名字, 奖杯数
/// </summary>
public class CupUIItem : MonoBehaviour
{
    public TextMeshProUGUI txt_Index;
    public Image img_Head;
    public Text txt_Name;
    public TextMeshProUGUI txt_Cup;

    public void Init(PlayerRankMsgInfo info, int index)
    {
        txt_Index.text = (index + 1).ToString();
        // info.head must parse as an int; when no head config matches, the image keeps its
        // previous sprite.
        HeadDataTable.Config headConfig = GameTableManager.instance.GetTable<HeadDataTable>().GetModelById(int.Parse(info.head));
        if (headConfig != null)
            img_Head.sprite = Resources.Load<Sprite>(headConfig.resourceAdress);
        txt_Name.text = info.name;
        txt_Cup.text = info.cup.ToString();
    }
}
