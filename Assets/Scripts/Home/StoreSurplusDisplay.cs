/*
 * Builds one row per reward string in the update model under obj_Content. Each row is an Image
 * showing the reward icon, with a child Text holding the reward name. OnClickClose destroys the
 * whole panel.
 */
using Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    /// <summary>
    /// 获得奖励界面(UI/Common/ReceiveUI/Panel_CommReceiveUI): 每个奖励一行(图标与名字)
    /// </summary>
    public class StoreSurplusDisplay : MonoBehaviour
    {
        /// <summary>
        /// 奖励来源的宝箱类型, NO为非宝箱
        /// </summary>
        public enum BoxType
        {
            NO,
        }

        public Transform obj_Content;

        public void GetUpdateData(UpdatePlayerDataModel model, BoxType boxType)
        {
            foreach (string reward in model.rewards)
            {
                GameObject row = new GameObject(reward);
                // Passing false keeps the new row's local position, rotation and scale rather than
                // its world transform, so the row follows the content's layout.
                row.transform.SetParent(obj_Content, false);
                row.AddComponent<Image>().sprite = CommMethod.GetRewardSprite(reward);
                GameObject name = new GameObject("Txt_Name");
                name.transform.SetParent(row.transform, false);
                name.AddComponent<Text>().text = CommMethod.GetRewardName(reward);
            }
        }

        public void OnClickClose()
        {
            Destroy(gameObject);
        }
    }
}
