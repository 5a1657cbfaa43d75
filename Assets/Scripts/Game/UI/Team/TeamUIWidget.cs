/*
 * Shows the team tab. With no union id, only the no-team panel is visible. With a union id, a
 * detail request goes to the server, and the team panel is filled when the matching response comes
 * back. Start finds the HomeSystem and registers the response handler before RefreshInfo sends
 * anything, and OnDestroy removes that handler from the same map. The create, modify and mail
 * buttons open their windows on the second popup layer, and the create and modify windows are
 * handed this widget.
 */
using System.Collections.Generic;
using com.storm.message;
using com.storm.message.friend;
using Home;
using Logic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战队页(好友界面的战队页签): 没有战队时可创建; 有战队时显示战队信息, 可修改(队长)和发战队信件
/// </summary>
public class TeamUIWidget : MonoBehaviour
{
    public GameObject obj_NoTeam;
    public GameObject obj_Team;
    public Image img_Icon;
    public Text txt_Name;
    public Text txt_Desc;
    [HideInInspector]
    public UnionDetailMsgInfo unionInfo;
    private HomeSystem system;

    void Start()
    {
        system = GameRoot.instance.currentGameState as HomeSystem;
        system.netMsgMap.RegisterEvent((int)G2C_PROTO.UNION_DETAIL_RESPONSE, OnUnionDetailResponse);
        RefreshInfo();
    }

    void OnDestroy()
    {
        system.netMsgMap.UnRegisterMessage((int)G2C_PROTO.UNION_DETAIL_RESPONSE, OnUnionDetailResponse);
    }

    /// <summary>
    /// 刷新: 有战队时向服务器要战队详情
    /// </summary>
    public void RefreshInfo()
    {
        string unionId = GameRoot.instance.gamePlayer.unionId;
        obj_NoTeam.SetActive(string.IsNullOrEmpty(unionId));
        // The team panel stays hidden until a good response arrives. If a union id exists but the
        // reply fails, both panels stay hidden.
        obj_Team.SetActive(false);
        if (string.IsNullOrEmpty(unionId))
            return;
        UnionDetailRequest request = new UnionDetailRequest();
        request.unionId = unionId;
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    void OnUnionDetailResponse(System.IO.MemoryStream memStream, int length)
    {
        // The loading indicator is cleared before the state is checked, so it also goes away on
        // errors.
        GameRoot.instance.DestroyLoading(false);
        UnionDetailResponse response = Message.ProtoMsgHeader.GetMsg<UnionDetailResponse>(memStream, length);
        // An error state or a missing union info returns without a message, and the team panel
        // stays hidden.
        if (response.state != ErrorCode.OK || response.unionInfo == null)
            return;
        unionInfo = response.unionInfo;
        obj_Team.SetActive(true);
        txt_Name.text = unionInfo.name;
        txt_Desc.text = unionInfo.desc;
        Dictionary<string, string> dic = GameRoot.instance.TeamIconDic;
        // The icon changes only when headId is a key of TeamIconDic; otherwise the previous sprite
        // stays.
        if (unionInfo.headId != null && dic.ContainsKey(unionInfo.headId))
            img_Icon.sprite = Resources.Load<Sprite>(dic[unionInfo.headId]);
    }

    public void OnClickCreate()
    {
        OpenWindow("UI/Team/CreateTeamUIWindow").GetComponent<CreateTeamUIWindow>().Init(this);
    }

    /// <summary>
    /// 修改战队(只有队长)
    /// </summary>
    public void OnClickModify()
    {
        // Any title value other than 3 shows language text 117 and opens nothing.
        if (GameRoot.instance.gamePlayer.untionTitle != 3)
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(117));
            return;
        }
        OpenWindow("UI/Team/CreateTeamUIWindow").GetComponent<CreateTeamUIWindow>().Init(this, true);
    }

    public void OnClickMail()
    {
        OpenWindow("UI/Team/TeamMailUIWindow");
    }

    private GameObject OpenWindow(string path)
    {
        // The false argument makes the window keep the prefab's local layout under the layer
        // instead of its world position.
        return Instantiate(Resources.Load<GameObject>(path), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_SecondHierarchy), false);
    }
}
