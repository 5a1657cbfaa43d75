/*
 * A level header whose text reads Lv. followed by the given number, for example Lv.3 for 3.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 天赋界面中一个天赋等级的标题
/// </summary>
public class TalentLvUIItem : MonoBehaviour
{
    public Text txt_Level;

    /// <param name="level">天赋等级(从1开始)</param>
    public void Init(int level)
    {
        txt_Level.text = "Lv." + level;
    }
}
