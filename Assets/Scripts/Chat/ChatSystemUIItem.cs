/*
 * Fills the text from whichever of three types the object is, tried in order. An object of none of
 * these types, or null, leaves the text unchanged. Exit notices format language entry 131137 with
 * the name of the player who left.
 */
using Logic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聊天中的系统通知: 系统聊天消息或战队系统消息(成员退出, 通知)
/// </summary>
public class ChatSystemUIItem : MonoBehaviour
{
    public Text txt_Desc;

    public void Init(object info)
    {
        var chatInfo = info as ChatInfo;
        var exitInfo = info as UnionSystemInfo<UnionExitSystemMsg>;
        var sysInfo = info as UnionSystemInfo<UnionSystemMsg>;
        if (chatInfo != null)
            txt_Desc.text = chatInfo.Content;
        else if (exitInfo != null)
            txt_Desc.text = string.Format(CommMethod.GetStrLanguage(131137), exitInfo.sysMsg.playerName);
        else if (sysInfo != null)
            txt_Desc.text = sysInfo.sysMsg.content;
    }
}
