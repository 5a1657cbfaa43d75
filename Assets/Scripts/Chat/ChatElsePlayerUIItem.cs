/// <summary>
/// 别人的聊天气泡: 同自己的气泡, 名字为发送者
/// </summary>
public class ChatElsePlayerUIItem : ChatOneselfUIItem
{
    /// <summary>
    /// new hides the base Init, so a call through a ChatOneselfUIItem reference leaves the name
    /// unset.
    /// </summary>
    public new void Init(Logic.ChatInfo chatInfo)
    {
        base.Init(chatInfo);
        txt_Name.text = chatInfo.Name;
    }
}
