/*
 * Lets the player write a message and send it to the team. OnClickSend rejects empty text with a
 * localized notice and otherwise sends a UnionPublishMailRequest. The reply handler, registered in
 * Start under message id 31045 and removed in OnDestroy, closes the window and shows a
 * confirmation on success or the error's localized text on failure.
 */
using Home;
using UnityEngine;
using UnityEngine.UI;
using com.storm.message.friend;

/*************************************************************************
 *  FileName:       Assets/Scripts/Game/UI/Team/Window/TeamMailUIWindow.cs
 *  Description:    战队信箱发送页面
 *************************************************************************/
public class TeamMailUIWindow : MonoBehaviour
{
    HomeSystem system;

    /// <summary>
    /// 发送内容
    /// </summary>
    public InputField inp_Desc;

    void Start()
    {
        system = GameRoot.instance.currentGameState as Home.HomeSystem;
        AddNetEvent();
    }


    /// <summary>
    /// 添加网路监听
    /// </summary>
    void AddNetEvent()
    {
        system.netMsgMap.RegisterEvent(31045, OnUnionPublishMailResponse);
    }

    /// <summary>
    /// 移除网路监听
    /// </summary>
    void RemoveNetEvent()
    {
        // Uses the system field set in Start, so Start must have run before the object is
        // destroyed.
        system.netMsgMap.UnRegisterMessage(31045, OnUnionPublishMailResponse);
    }

    /// <summary>
    /// 战队发送信件响应
    /// </summary>
    void OnUnionPublishMailResponse(System.IO.MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        UnionPublishMailResponse response = Message.ProtoMsgHeader.GetMsg<UnionPublishMailResponse>(memStream, length);
        if (response.state == com.storm.message.ErrorCode.OK)
        {
            // Destroying the window leads to OnDestroy, which removes this handler; the
            // confirmation box is shown on its own regardless.
            OnClickClose();
            Home.MessageBox.Instance().ShowMsgBox(Logic.CommMethod.GetStrLanguage(908));
        }
        else
        {
            // The error code itself serves as the language key.
            Home.MessageBox.Instance().ShowMsgBox(Logic.CommMethod.GetStrLanguage((int)response.state));
        }
    }


    /// <summary>
    /// 战队发送信件请求
    /// </summary>
    public void UnionPublishMailRequest(string content)
    {
        UnionPublishMailRequest request = new UnionPublishMailRequest();
        request.content = content;
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    void OnDestroy()
    {
        RemoveNetEvent();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClickClose()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 发送
    /// </summary>
    public void OnClickSend()
    {
        if (string.IsNullOrEmpty(inp_Desc.text))
        {
            Home.MessageBox.Instance().ShowMsgBox(Logic.CommMethod.GetStrLanguage(140014));
            return;
        }
        UnionPublishMailRequest(inp_Desc.text);
    }
}
