/// <summary>
/// 别人发出的组队邀请
/// </summary>
public class FormTeamElseUIItem : FormTeamMyUIItem
{
    /// <summary>
    /// Hides, not overrides, the base Init; a call through a base reference skips the name.
    /// </summary>
    public new void Init(Logic.ChatInfo chatInfo)
    {
        base.Init(chatInfo);
        txt_Name.text = chatInfo.Name;
    }
}
