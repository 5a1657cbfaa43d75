/*
 * Base row that fills a player's name, cup count and head icon; the head string is parsed as an
 * int id into HeadDataTable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    /// <summary>
    /// 玩家行的基类: 头像, 名字, 杯数
    /// </summary>
    public class BaseFriendItem : MonoBehaviour
    {
        public Image Img_Head;
        public Text Text_Name;
        public Text Text_Cup;

        public void ShowPlayer(string name, string head, int cup)
        {
            Text_Name.text = name;
            Text_Cup.text = cup.ToString();
            // Name and cup are set first, so if the head string does not parse, the text is
            // already shown when the exception occurs.
            Img_Head.sprite = Resources.Load<Sprite>(Table.GameTableManager.instance.GetTable<Table.HeadDataTable>().GetModelById(int.Parse(head)).resourceAdress);
        }
    }
}
