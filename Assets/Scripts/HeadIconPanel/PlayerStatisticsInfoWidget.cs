/*
 * Loads the sprite for the player's current head id into the statistics page.
 */
using Table;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家属性页的头像
/// </summary>
public class PlayerStatisticsInfoWidget : MonoBehaviour
{
    public Image img_Head;

    public void InitHeadIcon()
    {
        // HeadImg must parse as an int, or int.Parse throws before any lookup.
        HeadDataTable.Config config = GameTableManager.instance.GetTable<HeadDataTable>().GetModelById(int.Parse(GameRoot.instance.gamePlayer.HeadImg));
        img_Head.sprite = Resources.Load<Sprite>(config.resourceAdress);
    }
}
