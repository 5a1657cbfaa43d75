/*
 * One talent option. Init stores its level and option positions, names the object, and loads the
 * buff's icon and localized name from BuffTable by list position. OnClick then reports the stored
 * positions and the current icon back through the callback given to Init.
 */
using Logic;
using Table;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 天赋界面中的一个天赋选项: 图标, 名字, 选中标记; 点击时通知天赋界面
/// </summary>
public class TalentInfoUIItem : MonoBehaviour
{
    public Image img_Icon;
    public Text txt_Name;
    public GameObject obj_Select;
    /// <summary>
    /// 选项占的高度
    /// </summary>
    public int hight = 100;

    private int __talentLv;
    private int __infoIndex;
    private System.Action<int, int, Sprite> __onClick;

    /// <param name="talentLv">天赋等级下标</param>
    /// <param name="infoIndex">该等级中的选项下标</param>
    /// <param name="buffConfigIndex">天赋在BuffTable中的下标</param>
    /// <param name="onClick">点击回调(等级下标, 选项下标, 图标)</param>
    public void Init(int talentLv, int infoIndex, int buffConfigIndex, System.Action<int, int, Sprite> onClick)
    {
        __talentLv = talentLv;
        __infoIndex = infoIndex;
        __onClick = onClick;
        // The level appears one-based in the name; for example, talentLv 0 and infoIndex 2 give
        // Talent1_2.
        name = "Talent" + (talentLv + 1) + "_" + infoIndex;
        // buffConfigIndex is a list position, not a row id, so it indexes configs directly and
        // skips indexMap.
        BuffTable.Config buff = GameTableManager.instance.GetTable<BuffTable>().configs[buffConfigIndex];
        img_Icon.sprite = Resources.Load<Sprite>(buff.icon);
        txt_Name.text = CommMethod.GetStrLanguage(buff.nameIndex);
    }

    public int GetHight()
    {
        return hight;
    }

    public void SetSelect(bool isSelect)
    {
        obj_Select.SetActive(isSelect);
    }

    public void OnClick()
    {
        __onClick(__talentLv, __infoIndex, img_Icon.sprite);
    }
}
