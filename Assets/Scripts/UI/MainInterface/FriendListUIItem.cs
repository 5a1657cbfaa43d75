/*
 * Fills one friend-list row from the friends manager: 1-based rank, name, cups, head icon and
 * status text, which UpdateState can later refresh with the same rules. Offline friends show a
 * rough elapsed time. Clicking the row closes the friend panel and opens an action popup beside
 * it.
 */
using Home;
using Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameUtils;
using System;

public class FriendListUIItem : MonoBehaviour {

    public TextMeshProUGUI txt_Index;
    public Text txt_Name;
    public TextMeshProUGUI txt_Cup;
    public TextMeshProUGUI txt_State;
    public Image img_Icon;

    private FriendInfo __friendInfo;
    private FriendUIWidget __friendUIWidget;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Must run before UpdateState or OnClick, which use the friend info and widget stored here;
    /// playerId must be a key in FriendInfoMap.
    /// </summary>
    public void Init(string playerId, int index, FriendUIWidget friendUIWidget)
    {
        var friendInfoMap = GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap;

        __friendInfo = friendInfoMap[playerId];
        __friendUIWidget = friendUIWidget;

        txt_Index.text = (index + 1).ToString();
        txt_Name.text = __friendInfo.Name;
        txt_Cup.text = __friendInfo.CurCup.ToString();

        // int.Parse throws FormatException if Head is not a whole number.
        var icon = Table.GameTableManager.instance.GetTable<Table.HeadDataTable>().GetModelById(int.Parse(__friendInfo.Head));
        img_Icon.sprite = Resources.Load<Sprite>(icon.resourceAdress);

        switch (__friendInfo.State)
        {
            case com.storm.message.FriendState.Online:
                txt_State.text = CommMethod.GetStrLanguage(130509);//在线
                break;
            case com.storm.message.FriendState.Battling:
                txt_State.text = CommMethod.GetStrLanguage(130516);//对战中
                break;
            // Free writes nothing, so the label keeps whatever text it had before.
            case com.storm.message.FriendState.Free:
                break;
            case com.storm.message.FriendState.InRoom:
                txt_State.text = CommMethod.GetStrLanguage(130519);//在房间中
                break;
            case com.storm.message.FriendState.Offline:
                DateTime t1 = GameTools.GetServerTime(__friendInfo.Time);
                TimeSpan tim = GameRoot.instance.constantDefine.clientSubServerTimeSpan;
                // Elapsed time is the local clock shifted by the client-server offset, minus the
                // friend's time. For example, 7300 seconds later GetOfflineTime shows 2 in the
                // hour format. The cast to int drops fractional seconds.
                TimeSpan ts = DateTime.Now + tim - t1;
                double s = ts.TotalSeconds;
                txt_State.text = GetOfflineTime((int)s);//离线
                break;
        }
    }

    /// <summary>
    /// Picks the largest unit that fits and divides with integer truncation: 90000 s gives 1 day,
    /// 7199 s gives 1 hour, 150 s gives 2 minutes. Anything under 60 s, including a negative value
    /// from clock skew, still shows 1 minute.
    /// </summary>
    private string GetOfflineTime(int s)
    {
        if (s >= 3600 * 24)
        {
            int day = s / (3600 * 24);
            string dayLag = CommMethod.GetStrLanguage(130518);
            return string.Format(dayLag, day);
        }
        else if (s >= 3600)
        {
            int hour = s / 3600;
            string hourLag = CommMethod.GetStrLanguage(130512);
            return string.Format(hourLag, hour);
        }
        else if (s >= 60)
        {
            int minute = s / 60;
            string minuteLag = CommMethod.GetStrLanguage(130520);
            return string.Format(minuteLag, minute);
        }
        else
        {
            string minuteLag = CommMethod.GetStrLanguage(130520);
            return string.Format(minuteLag, 1);
        }
    }

    /// <summary>
    /// Repeats Init's status rules so a row can refresh after the friend's state changes without
    /// being rebuilt.
    /// </summary>
    public void UpdateState()
    {
        switch (__friendInfo.State)
        {
            case com.storm.message.FriendState.Online:
                txt_State.text = CommMethod.GetStrLanguage(130509);//在线
                break;
            case com.storm.message.FriendState.Battling:
                txt_State.text = CommMethod.GetStrLanguage(130516);//对战中
                break;
            case com.storm.message.FriendState.Free:
                break;
            case com.storm.message.FriendState.InRoom:
                txt_State.text = CommMethod.GetStrLanguage(130519);//在房间中
                break;
            case com.storm.message.FriendState.Offline:
                DateTime t1 = GameTools.GetServerTime(__friendInfo.Time);
                TimeSpan tim = GameRoot.instance.constantDefine.clientSubServerTimeSpan;
                TimeSpan ts = DateTime.Now + tim - t1;
                double s = ts.TotalSeconds;
                txt_State.text = GetOfflineTime((int)s);//离线
                break;
        }
    }

    public void OnClick()
    {
        HomeSystem system = GameRoot.instance.currentGameState as HomeSystem;
        system.mainPannel.CloseFriendUi();

        Vector3 vector3 = CommMethod.GetRelativePos(gameObject, GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FirstHierarchy).gameObject);
        GameObject window = Instantiate(Resources.Load("UI/Friend/FriendClickUIWindow")) as GameObject;
        window.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_SecondHierarchy), false);
        FriendClickUIWindow item = window.GetComponent<FriendClickUIWindow>();

        item.Init(__friendInfo, gameObject, __friendUIWidget);

        RectTransform rectTransform = window.GetComponent<RectTransform>();
        Vector2 mousePoint = Input.mousePosition;
        // The popup sits 470 units left of the row. y is raised so that y - 90 never goes below
        // -360, so a row at y = -300 puts the popup at -270.
        float x = vector3.x - 470f;
        float y = vector3.y;
        var offset = 90f;
        var __offset = 360f;
        if ((y - offset) < -__offset)
            y = -__offset + offset;
        rectTransform.transform.localPosition = new Vector3(x, y);
        // This runs after localPosition is set because the mouse is converted into the window's
        // own local space. The arrow then follows the cursor height, clamped to ±66.5.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, mousePoint, GameRoot.instance.uiCamera, out mousePoint);
        item.rtrans_Arrows.anchoredPosition = new Vector2(1, Mathf.Clamp(mousePoint.y, -66.5f, 66.5f));
        system.mainPannel.friendUI = window;
    }

}
