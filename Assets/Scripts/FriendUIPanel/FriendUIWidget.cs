/*
 * Start subscribes to four friends manager events, builds the list and asks the server for the
 * states of all friends. OnDestroy removes the same handlers, so a destroyed widget receives no
 * events. Refresh destroys and rebuilds every row, while a state update only tells the existing
 * rows to re-read their state.
 */
using System.Collections.Generic;
using com.storm.message.friend;
using Home;
using Logic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友页签: 好友列表(按杯数排列, 带状态)与查找玩家
/// </summary>
public class FriendUIWidget : MonoBehaviour
{
    public GameObject obj_FriendParent;
    public GameObject obj_SearchParent;
    public InputField inp_Search;

    FriendsManager __friendsManager;
    List<FriendListUIItem> __items = new List<FriendListUIItem>();

    void Start()
    {
        __friendsManager = GameRoot.instance.gamePlayer.friendsManager;
        __friendsManager.UpdatePlayerState_Event += FriendsManager_UpdatePlayerState_Event;
        __friendsManager.AddFriend_Event += FriendsManager_FriendChange_Event;
        __friendsManager.DeleteFriend_Event += FriendsManager_FriendChange_Event;
        __friendsManager.SearchFriend_Event += FriendsManager_SearchFriend_Event;
        Refresh();
        // Sends a new list copied from the map's keys.
        __friendsManager.Request_UpdatePlayerState(new List<string>(__friendsManager.FriendInfoMap.Keys));
    }

    void OnDestroy()
    {
        __friendsManager.UpdatePlayerState_Event -= FriendsManager_UpdatePlayerState_Event;
        __friendsManager.AddFriend_Event -= FriendsManager_FriendChange_Event;
        __friendsManager.DeleteFriend_Event -= FriendsManager_FriendChange_Event;
        __friendsManager.SearchFriend_Event -= FriendsManager_SearchFriend_Event;
    }

    /// <summary>
    /// 重建好友列表, 杯数多的在前
    /// </summary>
    public void Refresh()
    {
        HomeCommMethod.DestroyInObj(obj_FriendParent);
        __items.Clear();
        var friends = new List<FriendInfo>(__friendsManager.FriendInfoMap.Values);
        // Descending order because b is compared with a: cups 30, 50, 10 become 50, 30, 10.
        // List.Sort is unstable, so friends with equal cups may come in any order.
        friends.Sort((a, b) => b.CurCup.CompareTo(a.CurCup));
        for (int i = 0; i < friends.Count; i++)
        {
            GameObject go = Instantiate(Resources.Load("UI/Friend/FriendListUIItem")) as GameObject;
            go.transform.SetParent(obj_FriendParent.transform, false);
            FriendListUIItem item = go.GetComponent<FriendListUIItem>();
            // Each row gets its position in the sorted order and a reference back to this widget.
            item.Init(friends[i].PlayerID, i, this);
            __items.Add(item);
        }
    }

    public void OnClickSearch()
    {
        // Empty input sends nothing; whitespace-only text is still sent as it is.
        if (!string.IsNullOrEmpty(inp_Search.text))
            __friendsManager.Request_FindFriend(inp_Search.text);
    }

    void FriendsManager_UpdatePlayerState_Event(List<Friend_StateInfo> stateInfoList)
    {
        foreach (FriendListUIItem item in __items)
            item.UpdateState();
    }

    void FriendsManager_FriendChange_Event(int state)
    {
        // Any state other than 0 is ignored and leaves the list as it is.
        if (state == 0)
            Refresh();
    }

    void FriendsManager_SearchFriend_Event(List<AddFriendMsgInfo> infos)
    {
        // Old results are cleared first, so an empty result list leaves the search area empty.
        HomeCommMethod.DestroyInObj(obj_SearchParent);
        foreach (AddFriendMsgInfo info in infos)
        {
            GameObject go = Instantiate(Resources.Load("UI/Friend/SearchFriendItem")) as GameObject;
            go.transform.SetParent(obj_SearchParent.transform, false);
            SearchFriendItem item = go.GetComponent<SearchFriendItem>();
            item.PlayerID = info.playerId;
            item.ShowPlayer(info.name, info.head, info.cup);
        }
    }
}
