/*
 * Popup for one friend: it keeps the FriendInfo from Init and shows the name. Info opens a player
 * info window on the second popup layer. Delete opens a confirm window on the third layer whose
 * confirm callback requests the deletion. Both actions then close this popup at once.
 */
using Logic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点击好友行弹出的窗口: 查看信息, 删除好友(需确认)
/// </summary>
public class FriendClickUIWindow : MonoBehaviour
{
    public RectTransform rtrans_Arrows;
    public Text txt_Name;

    FriendInfo __friendInfo;

    public void Init(FriendInfo friendInfo, GameObject row, FriendUIWidget friendUIWidget)
    {
        __friendInfo = friendInfo;
        txt_Name.text = friendInfo.Name;
    }

    public void OnClickInfo()
    {
        GameObject window = Instantiate(Resources.Load("UI/Friend/FriendInfoUIWindow")) as GameObject;
        window.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_SecondHierarchy), false);
        window.GetComponent<FriendInfoUIWindow>().Init(__friendInfo.PlayerID, false);
        OnClickClose();
    }

    /// <summary>
    /// 删除好友: 确认后请求
    /// </summary>
    public void OnClickDelete()
    {
        // The id is copied to a local so the callback captures only a string, not this window,
        // which is destroyed right after.
        string playerId = __friendInfo.PlayerID;
        GameObject window = Instantiate(Resources.Load("UI/Friend/FriendInfoSetAffirmUIWindow")) as GameObject;
        window.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy), false);
        window.GetComponent<FriendInfoSetAffirmUIWindow>().Init(CommMethod.GetStrLanguage(131140), string.Format(CommMethod.GetStrLanguage(131141), __friendInfo.Name),
            CommMethod.GetStrLanguage(131142), 3, () => GameRoot.instance.gamePlayer.friendsManager.Request_DeleteFriend(playerId));
        OnClickClose();
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
