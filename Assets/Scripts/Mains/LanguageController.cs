/*
 * Looks the id up through the table's index map; an id with no entry returns its digits, e.g. 42
 * gives "42".
 */
using Table;

/// <summary>
/// 多语言: 按id取文字(LanguageCnTable), 没有该id时返回id
/// </summary>
public class LanguageController
{
    public string GetStringById(int id)
    {
        LanguageCnTable table = GameTableManager.instance.GetTable<LanguageCnTable>();
        int index;
        return table.indexMap.TryGetValue(id, out index) ? table.configs[index].text : id.ToString();
    }
}
