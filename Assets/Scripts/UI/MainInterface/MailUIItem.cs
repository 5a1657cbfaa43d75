/*
 * One row of the mail list. Init stores the mail and the callback, fills the type and sender
 * texts, hides the pick frame and shows the unread dot from the mail's read flag. OnClick hands
 * the mail and the pick frame to the caller.
 */
using System;
using com.storm.message.mail;
using Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件列表的一行: 类型, 发件人, 未读标记; 点击时回调(邮件, 选中框)
/// </summary>
public class MailUIItem : MonoBehaviour
{
    public TextMeshProUGUI txt_Type;
    public Text txt_Name;
    public GameObject obj_UnRead;
    public GameObject obj_Pick;
    [HideInInspector]
    public MailMsgInfo mailInfo;
    private Action<MailMsgInfo, GameObject> __onClick;

    public void Init(MailMsgInfo info, Action<MailMsgInfo, GameObject> onClick)
    {
        mailInfo = info;
        __onClick = onClick;
        // Comm mails use language id 130701, and any other type uses 130702.
        txt_Type.text = CommMethod.GetStrLanguage(info.type == MailMsgType.Comm ? 130701 : 130702);
        txt_Name.text = info.senderName;
        obj_Pick.SetActive(false);
        SetRead();
    }

    /// <summary>
    /// 按已读状态显示未读标记
    /// </summary>
    public void SetRead()
    {
        // Reads the stored mail's isRead, so a caller that marks the mail read must call this
        // again to hide the dot.
        obj_UnRead.SetActive(!mailInfo.isRead);
    }

    public void OnClick()
    {
        __onClick(mailInfo, obj_Pick);
    }
}
