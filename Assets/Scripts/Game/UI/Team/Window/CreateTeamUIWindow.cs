/*
 * Drives the window used both to create a team and to edit an existing one. Init fills the form
 * from the widget's current union info or from defaults. The arrow buttons cycle the join type and
 * step the cup limit, and OnClickCreat sends a CreateUnionRequest built from the form. The reply
 * arrives through the handler that Start registers under message id 31026 and OnDestroy removes.
 * On success the handler updates the player's union fields, asks the stored TeamUIWidget to
 * refresh and destroys the window, so Init must have run before a reply can arrive.
 */
using Logic;
using System.Collections.Generic;
using Table;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using com.storm.message.friend;
using Home;

/*************************************************************************
 *  FileName:       Assets/Scripts/Game/UI/Team/Window/CreateTeamUIWindow.cs
 *  Description:    创建战队页面组件
 *************************************************************************/
public class CreateTeamUIWindow : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the current game state, which must be a HomeSystem for the handler
    /// registration to work.
    /// </summary>
    Home.HomeSystem system;
    /// <summary>
    /// 战队昵称
    /// </summary>
    public InputField inp_Name;
    /// <summary>
    /// 战队描述
    /// </summary>
    public InputField inp_Des;
    /// <summary>
    /// 战队图片
    /// </summary>
    public Image img_Icon;
    /// <summary>
    /// 战队类型
    /// </summary>
    public TextMeshProUGUI txt_Type;
    /// <summary>
    /// 战队杯数
    /// </summary>
    public TextMeshProUGUI txt_CupNum;
    /// <summary>
    /// 创建按钮
    /// </summary>
    public Image img_Creat;
    /// <summary>
    /// 置灰材质
    /// </summary>
    public Material mat_Grey;
    /// <summary>
    /// 战队类型顶部菜单
    /// </summary>
    public TextMeshProUGUI txt_Up;
    /// <summary>
    /// 战队名称（修改）
    /// </summary>
    public Text txt_Name;
    /// <summary>
    /// 修改按钮
    /// </summary>
    public GameObject obj_Save;
    /// <summary>
    /// 创建按钮
    /// </summary>
    public GameObject obj_Creat;
    /// <summary>
    /// 头像ID
    /// </summary>
    private string __headId;
    /// <summary>
    /// 入会类型
    /// </summary>
    private UnionAddType __addType;
    /// <summary>
    /// 杯数限制
    /// </summary>
    private int __limitCup;
    /// <summary>
    /// 战队主页面脚本
    /// </summary>
    private TeamUIWidget __teamUIWidget;
    /// <summary>
    /// 是否修改
    /// </summary>
    bool __isChange;

    void Start()
    {
        system = GameRoot.instance.currentGameState as Home.HomeSystem;
            
        AddNetEvent(system);
    }

    /// <summary>
    /// 添加网络监听
    /// </summary>
    void AddNetEvent(HomeSystem homeSystem)
    {
        homeSystem.netMsgMap.RegisterEvent(31026, OnCreateUnionResponse);
    }

    /// <summary>
    /// 移除网络监听
    /// </summary>
    void RemoveNetEvent()
    {

        // Looks the game state up again instead of using the system field, then removes the same
        // handler that Start registered.
        HomeSystem homeSystem = GameRoot.instance.currentGameState as Home.HomeSystem;
        homeSystem.netMsgMap.UnRegisterMessage(31026, OnCreateUnionResponse);
    }

    /// <summary>
    /// 创建战队响应
    /// </summary>
    void OnCreateUnionResponse(System.IO.MemoryStream memStream, int length)
    {
        // Hides the loading indicator before checking the state, so it is cleared on failure as
        // well as success.
        GameRoot.instance.DestroyLoading(false);
        CreateUnionResponse response = Message.ProtoMsgHeader.GetMsg<CreateUnionResponse>(memStream, length);
        if (response.state == com.storm.message.ErrorCode.OK)
        {
            // Only a player without a union takes the new id and title value 3; a player who
            // already has one keeps the existing fields.
            if (string.IsNullOrEmpty(GameRoot.instance.gamePlayer.unionId))
            {
                GameRoot.instance.gamePlayer.unionId = response.unionId;
                GameRoot.instance.gamePlayer.untionTitle = 3;
            }

            __teamUIWidget.RefreshInfo();
            // Destroying the window also runs OnDestroy, which unregisters this handler.
            Destroy(gameObject);
        }
        else
        {
            // The error code, cast to int, is used directly as the language key for the message
            // shown.
            Home.MessageBox.Instance().ShowMsgBox(Logic.CommMethod.GetStrLanguage((int)response.state));
        }
    }


    /// <summary>
    /// 创建战队
    /// </summary>
    public void CreateUnionRequest()
    {
        // The join type, cup limit and icon come from the private fields that the arrow buttons
        // and icon picker update, not from the labels.
        CreateUnionRequest request = new CreateUnionRequest();
        request.name = inp_Name.text;
        request.desc = inp_Des.text;
        request.headId = __headId;
        request.addType = __addType;
        request.limitCup = __limitCup;
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    void OnDestroy()
    {
        RemoveNetEvent();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="teamUIWidget">战队UI类</param>
    /// <param name="isChange">是否修改</param>
    public void Init(TeamUIWidget teamUIWidget, bool isChange = false)
    {
        // Kept for the success handler, which calls RefreshInfo on it.
        __teamUIWidget = teamUIWidget;
        __isChange = isChange;
        Dictionary<string, string> dic = GameRoot.instance.TeamIconDic;
        // Edit mode copies icon, join type, cup limit, name and description from the widget's
        // union info. It swaps the name input for a read-only label and shows the save button
        // instead of the create button.
        if (isChange)
        {
            UnionDetailMsgInfo info = teamUIWidget.unionInfo;
            __headId = info.headId;
            // An icon id missing from the icon dictionary leaves the current sprite in place,
            // while __headId still holds that id.
            if (dic.ContainsKey(__headId))
            {
                img_Icon.sprite = Resources.Load<Sprite>(dic[__headId]);
            }

            __addType = info.addType;
            // A join type outside these three cases leaves the type label as it was.
            switch (__addType)
            {
                case UnionAddType.FREE_TO_JOIN:
                    txt_Type.text = Logic.CommMethod.GetStrLanguage(132005);
                    break;
                case UnionAddType.APPLY_TO_JOIN:
                    txt_Type.text = Logic.CommMethod.GetStrLanguage(132006);
                    break;
                case UnionAddType.NOT_JOIN:
                    txt_Type.text = Logic.CommMethod.GetStrLanguage(132007);
                    break;
            }

            __limitCup = info.limitCup;
            txt_CupNum.text = __limitCup.ToString();
            txt_Up.text = Logic.CommMethod.GetStrLanguage(132030);
            inp_Name.gameObject.SetActive(false);
            txt_Name.gameObject.SetActive(true);
            txt_Name.text = info.name;
            inp_Des.text = info.desc;
            obj_Save.SetActive(true);
            obj_Creat.SetActive(false);
        }
        else
        {
            // Creation starts from icon "1", free join and a cup limit of 0.
            __headId = "1";
            if (dic.ContainsKey(__headId))
            {
                img_Icon.sprite = Resources.Load<Sprite>(dic[__headId]);
            }
            __addType = UnionAddType.FREE_TO_JOIN;
            txt_Type.text = Logic.CommMethod.GetStrLanguage(132005);
            __limitCup = 0;
            txt_CupNum.text = __limitCup.ToString();
            txt_Up.text = Logic.CommMethod.GetStrLanguage(132016);
            inp_Name.gameObject.SetActive(true);
            txt_Name.gameObject.SetActive(false);
            obj_Save.SetActive(false);
            obj_Creat.SetActive(true);
        }
    }

    /// <summary>
    /// 监听昵称变化
    /// </summary>
    public void OnChangeInpName()
    {
        // Greys the create button while the name is empty, and assigning null restores the Image's
        // default UI material. This only changes the look, because OnClickCreat does its own empty
        // check.
        if (string.IsNullOrEmpty(inp_Name.text))
        {
            img_Creat.material = mat_Grey;
        }
        else
        {
            img_Creat.material = null;
        }
    }

    /// <summary>
    /// 右移战队类型
    /// </summary>
    public void OnClickRightType()
    {
        // Cycles forward from FREE_TO_JOIN to APPLY_TO_JOIN to NOT_JOIN and back to FREE_TO_JOIN,
        // updating the label to match.
        switch (__addType)
        {
            case UnionAddType.FREE_TO_JOIN:
                __addType = UnionAddType.APPLY_TO_JOIN;
                txt_Type.text = Logic.CommMethod.GetStrLanguage(132006);
                break;
            case UnionAddType.APPLY_TO_JOIN:
                __addType = UnionAddType.NOT_JOIN;
                txt_Type.text = Logic.CommMethod.GetStrLanguage(132007);
                break;
            case UnionAddType.NOT_JOIN:
                __addType = UnionAddType.FREE_TO_JOIN;
                txt_Type.text = Logic.CommMethod.GetStrLanguage(132005);
                break;
        }

    }

    /// <summary>
    /// 左移战队类型
    /// </summary>
    public void OnClickLiftType()
    {
        // Cycles in the opposite order to OnClickRightType, so one press each way returns to the
        // starting type.
        switch (__addType)
        {
            case UnionAddType.FREE_TO_JOIN:
                __addType = UnionAddType.NOT_JOIN;
                txt_Type.text = Logic.CommMethod.GetStrLanguage(132007);
                break;
            case UnionAddType.APPLY_TO_JOIN:
                __addType = UnionAddType.FREE_TO_JOIN;
                txt_Type.text = Logic.CommMethod.GetStrLanguage(132005);
                break;
            case UnionAddType.NOT_JOIN:
                __addType = UnionAddType.APPLY_TO_JOIN;
                txt_Type.text = Logic.CommMethod.GetStrLanguage(132006);
                break;
        }
    }

    /// <summary>
    /// 杯数右移
    /// </summary>
    public void OnClickRightCup()
    {
        // The step grows with the value: 200 below 3000, 500 below 10000 and 1000 below 15000, and
        // from 15000 up it wraps to 0. Starting at 0 the sequence runs 0, 200, ..., 3000, 3500,
        // ..., 10000, 11000, ..., 15000, then 0.
        if (__limitCup < 3000)
        {
            __limitCup += 200;
        }
        else if (__limitCup < 10000)
        {
            __limitCup += 500;
        }
        else if (__limitCup < 15000)
        {
            __limitCup += 1000;
        }
        else
        {
            __limitCup = 0;
        }

        txt_CupNum.text = __limitCup.ToString();
    }

    /// <summary>
    /// 杯数左移
    /// </summary>
    public void OnClickLiftCup()
    {
        // Mirrors OnClickRightCup: 0 wraps to 15000, and the inclusive bounds pick the step that
        // reached the value, e.g. 15000 to 14000, 10000 to 9500 and 3000 to 2800. A value above
        // 15000 matches no branch and stays unchanged.
        if (__limitCup == 0)
        {
            __limitCup = 15000;
        }
        else if (__limitCup <= 3000)
        {
            __limitCup -= 200;
        }
        else if (__limitCup <= 10000)
        {
            __limitCup -= 500;
        }
        else if (__limitCup <= 15000)
        {
            __limitCup -= 1000;
        }

        txt_CupNum.text = __limitCup.ToString();
    }

    /// <summary>
    /// 创建战队
    /// </summary>
    public void OnClickCreat()
    {
        // An empty name blocks sending only in create mode; in edit mode the request goes out
        // regardless. The block is written to the log and not shown to the player.
        if (string.IsNullOrEmpty(inp_Name.text) && !__isChange)
        {
            Debug.Log("请输入战队名字");
            return;
        }

        CreateUnionRequest();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClickClose()
    {
        // Closing without a reply still runs OnDestroy, so the handler is removed either way.
        Destroy(gameObject);
    }

    /// <summary>
    /// 浏览头像窗体
    /// </summary>
    public void OnClickBrowse()
    {
        // Opens the icon picker as a child of this window and hands it SetIcon as the callback for
        // the chosen id.
        GameObject go = Instantiate(Resources.Load("UI/Team/SetTeamIconUIWindow")) as GameObject;
        go.transform.SetParent(transform, false);
        SetTeamIconUIWindow setTeamIconUIWindow = go.GetComponent<SetTeamIconUIWindow>();
        setTeamIconUIWindow.Init(SetIcon);
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    public void SetIcon(string id)
    {
        Dictionary<string, string> dic = GameRoot.instance.TeamIconDic;
        // The id is stored even if the dictionary lacks it; only the sprite update depends on the
        // lookup.
        __headId = id;
        if (dic.ContainsKey(__headId))
        {
            img_Icon.sprite = Resources.Load<Sprite>(dic[__headId]);
        }
    }

}
