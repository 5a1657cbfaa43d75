/*
 * Overhead icon marker. Attach sets the sprite and points the WorldUI base's attachTransform at
 * the Spine object, or clears it when the object is null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace War.UI
{
    /// <summary>
    /// 英雄头顶的头像标记：跟随英雄的 Spine 物体
    /// </summary>
    public class HeroNodeUI : WorldUI
    {
        public const string RES_NAME = "UI/War/HeroNodeUI";

        public Image uiIcon;

        public static HeroNodeUI Create()
        {
            return Instantiate(Resources.Load<HeroNodeUI>(RES_NAME), GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
        }

        public void Attach(GameObject spineGameSource, Sprite icon)
        {
            attachTransform = spineGameSource == null ? null : spineGameSource.transform;
            uiIcon.sprite = icon;
        }
    }
}
