/// <summary>
/// 自己发出的组队邀请: 杯数, 房间人数与模式
/// </summary>
public class FormTeamMyUIItem : ChatOneselfUIItem
{
    /// <summary>
    /// Hides, not overrides, ChatOneselfUIItem.Init, so this runs only through this type.
    /// </summary>
    public new void Init(Logic.ChatInfo chatInfo)
    {
        base.Init(chatInfo);
        var modeTable = Table.GameTableManager.instance.GetTable<Table.WarModeTable>();
        string modeName = Logic.CommMethod.GetStrLanguage(modeTable.configs[modeTable.indexMap[chatInfo.ModeId]].nameIndex);
        // Language entry 131138 receives the cup count, team size and mode name as arguments 0, 1
        // and 2.
        txt_Desc.text = string.Format(Logic.CommMethod.GetStrLanguage(131138), chatInfo.Cup, chatInfo.TeamNum, modeName);
    }
}
