/*
 * Popup of actions for one teammate in a room: kick, view info, add friend and close. Init records
 * the player and greys out kick unless the local player is room leader, and greys out add if the
 * player is already a friend. The flags it sets decide whether a click sends a request or only
 * shows a message. Kick and add subscribe to a manager event before sending, and each handler
 * unsubscribes on its first call. Every path except a failed kick ends by destroying the window.
 */
using com.storm.message;
using GameUtils;
using Home;
using Logic;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TeammateClickUIWindow : MonoBehaviour
{
    public Image img_Bg;

    public Image img_Remove;

    public Image img_Add;

    string __greyPath = "Art/Bg/btn_grey";

    int __offset = 150;

    string __PlayerId;

    bool __isRemove;

    bool __isAdd;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(string PlayerId, Vector3 vector3)
    {
        __PlayerId = PlayerId;
        // Places the background at vector3 in its parent's local space.
        img_Bg.rectTransform.localPosition = vector3;
        RoomMsgInfo roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
        if (roomMsgInfo.leaderId != GameRoot.instance.gamePlayer.playerId)
        {
            __isRemove = false;
            img_Remove.sprite = Resources.Load<Sprite>(__greyPath);
        }
        else
        {
            __isRemove = true;
        }

        var friendInfos = GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap;
        if (friendInfos.ContainsKey(PlayerId))
        {
            __isAdd = false;
            img_Add.sprite = Resources.Load<Sprite>(__greyPath);
        }
        else
        {
            __isAdd = true;
        }
    }

    public void OnClickKick()
    {
        if (__isRemove)
        {
            var roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;

            // The handler is attached before the request is sent and detaches itself on the reply,
            // so each request gets one handler.
            RoomManager.Single.Gun_Event += Single_Gun_Event;
            RoomManager.Single.Request_LeaderKickPlayer(roomMsgInfo.roomId, __PlayerId);
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(131118));
            OnClickClose();
        }
    }

    /// <summary>
    /// state 0 means success. Any other value is shown as a language string id, and the window
    /// stays open.
    /// </summary>
    private void Single_Gun_Event(int state)
    {
        RoomManager.Single.Gun_Event -= Single_Gun_Event;
        if (state == 0)
        {
            var roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
            var playerInfos = roomMsgInfo.playerInfos;
            // Drops the kicked player from the local room list, then tells the main panel to
            // update its display.
            for (int i = 0; i < playerInfos.Count; i++)
            {
                if (playerInfos[i].playerId == __PlayerId)
                {
                    playerInfos.Remove(playerInfos[i]);
                }
            }

            var system = GameRoot.instance.currentGameState as HomeSystem;
            system.mainPannel.KickOutShow(__PlayerId);

            OnClickClose();
        }
        else
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(state));
    }

    public void OnClickInfo()
    {
        GameObject window = Instantiate(Resources.Load("UI/Friend/FriendInfoUIWindow")) as GameObject;
        window.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_SecondHierarchy), false);
        FriendInfoUIWindow item = window.GetComponent<FriendInfoUIWindow>();
        item.Init(__PlayerId, true);
        OnClickClose();
    }

    public void OnClickAdd()
    {
        if (__isAdd)
        {
            GameRoot.instance.gamePlayer.friendsManager.AddFriend_Event += FriendsManager_AddFriend_Event;
            GameRoot.instance.gamePlayer.friendsManager.Request_AddFriend(__PlayerId, com.storm.message.friend.AddFriedType.ADDFRIED_TYPE_PLAYER);
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(153));
            OnClickClose();
        }
    }

    /// <summary>
    /// Success shows string 155 and failure shows the state as a string id. The window closes
    /// either way.
    /// </summary>
    private void FriendsManager_AddFriend_Event(int state)
    {
        GameRoot.instance.gamePlayer.friendsManager.AddFriend_Event -= FriendsManager_AddFriend_Event;

        if (state == 0)
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(155));
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(state));
        }
        OnClickClose();
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }

}
