/*
 * Fills the home header with the player's role name, "Lv." plus the level, and the head sprite
 * looked up through HeadDataTable by the parsed HeadImg id, and hides or shows the header.
 */
using Table;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    /// <summary>
    /// 主界面上方的玩家信息: 头像, 名字, 等级
    /// </summary>
    public class PlayerTopUI : MonoBehaviour
    {
        public Image img_Head;
        public Text txt_PlayName;
        public Text txt_Level;

        public void Init()
        {
            txt_PlayName.text = GameRoot.instance.gamePlayer.roleName;
            txt_Level.text = "Lv." + GameRoot.instance.gamePlayer.level;
            InitHeadIcon();
        }

        public void InitHeadIcon()
        {
            // HeadImg must parse as an int; a failed parse throws and leaves the old sprite.
            HeadDataTable.Config config = GameTableManager.instance.GetTable<HeadDataTable>().GetModelById(int.Parse(GameRoot.instance.gamePlayer.HeadImg));
            img_Head.sprite = Resources.Load<Sprite>(config.resourceAdress);
        }

        public void MoveHidden()
        {
            gameObject.SetActive(false);
        }

        public void MoveShow()
        {
            gameObject.SetActive(true);
        }
    }
}
