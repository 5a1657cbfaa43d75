/*
 * Forwards a click with its pictureId to the CharacterSelectPicture that owns it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home.CharacterInformation
{
    /// <summary>
    /// 头像库中的一个头像按钮: 点击时选中该头像
    /// </summary>
    public class CharacterPictureClick : MonoBehaviour
    {
        public int pictureId;
        public Image icon;
        public Text texName;
        /// <summary>
        /// This field is not serialized, so the selector must assign it in code before any click.
        /// </summary>
        [System.NonSerialized]
        public CharacterSelectPicture characterSelectPicture;

        public void OnClick()
        {
            characterSelectPicture.OnClickPicture(pictureId);
        }
    }
}
