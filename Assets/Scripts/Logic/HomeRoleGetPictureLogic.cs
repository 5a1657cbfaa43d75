/*
 * A lazily created single instance that sets an Image to the local player's head sprite from the
 * head table.
 */
using Table;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    /// <summary>
    /// 玩家头像: 按玩家的头像id从头像表取图片
    /// </summary>
    public class HomeRoleGetPictureLogic
    {
        private static HomeRoleGetPictureLogic sm_instance;

        public static HomeRoleGetPictureLogic Instance()
        {
            if (sm_instance == null)
                sm_instance = new HomeRoleGetPictureLogic();
            return sm_instance;
        }

        /// <summary>
        /// 把玩家的头像显示在target上
        /// </summary>
        public void GetPicture(Image target)
        {
            // HeadImg must parse as an int; when no config matches, the image keeps its current
            // sprite.
            HeadDataTable.Config config = GameTableManager.instance.GetTable<HeadDataTable>().GetModelById(int.Parse(GameRoot.instance.gamePlayer.HeadImg));
            if (config != null)
                target.sprite = Resources.Load<Sprite>(config.resourceAdress);
        }
    }
}
