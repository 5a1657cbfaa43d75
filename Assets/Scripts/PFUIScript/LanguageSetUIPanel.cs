/*
 * Language picker: a button passes its language code, which is saved under lan_k in PlayerPrefs
 * before the panel destroys itself.
 */
using UnityEngine;

/// <summary>
/// 语言选择界面(UI/LanguageSetUIPanel): 选中的语言代码(LanguageCnTable.languageDic)存入lan_k
/// </summary>
public class LanguageSetUIPanel : MonoBehaviour
{
    /// <summary>
    /// 选择语言并关闭
    /// </summary>
    public void OnClickLanguage(string lan)
    {
        PlayerPrefs.SetString("lan_k", lan);
        OnClickClose();
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
