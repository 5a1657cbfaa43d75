/*
 * Drives a tabbed chat panel with four tabs: world chat, troops (room) chat, team (union) chat and
 * an online-friends list. The public field type picks the starting tab before Start runs. Start
 * wires the network handlers and ChatManager events, opens that tab and clears the head-icon chat
 * counter; OnDestroy removes the same handlers. The private __type records the open tab and
 * decides which incoming messages and friend-state updates reach the view. Sending goes through
 * ChatRequest, which takes its chat type from __type unless InviteType overrides it. The
 * CHAT_RESPONSE handler reads the same InviteType to switch to the tab where an invite was posted.
 */
using Home;
using Logic;
using Message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ChatUIPanel : MonoBehaviour
{
    public GameObject obj_Friend;
    public GameObject obj_Chat;
    public GameObject obj_FriendParent;
    public GameObject obj_ChatParent;

    public Toggle tog_Word;
    public Toggle tog_Troops;
    public Toggle tog_Team;
    public Toggle tog_Friend;

    public Image img_Select;
    public InputField inp_Chat;
    public GameObject obj_Null;
    public TextMeshProUGUI txt_Null;
    public GameObject obj_PrepareFriend;

    [HideInInspector]
    public HomeSystem system;

    /// <summary>
    /// Open tab: 1 world, 2 troops/room, 3 team/union, 4 online friends. It is 0 until the first
    /// tab opens, so the first OnClick call gets past its same-tab guard.
    /// </summary>
    int __type;
    /// <summary>
    /// True only while the friend tab is open; it makes Update request friend states again every 5
    /// seconds.
    /// </summary>
    bool __isStateTime;
    float __timer;
    /// <summary>
    /// Cooldown flag for the do-not-disturb button. OnClickNoDisturb clears it, and Update sets it
    /// back once __noDisturbTimer reaches 1 second, whether or not a response has arrived.
    /// </summary>
    bool __canSetNoDisturb;
    float __noDisturbTimer;
    [HideInInspector]
    public int type;
    /// <summary>
    /// 0 for a plain message, 1 for an invite posted to world chat, 2 for one posted to union chat.
    /// ChatRequest and OnChatResponse both read it, so it must still hold the request's value when
    /// the response arrives.
    /// </summary>
    int InviteType;

    //好友字典
    Dictionary<string, FriendInvideUIItem> playerDic;
    /// <summary>
    /// Order matters here: system must be fetched before AddNetEvent registers on system.netMsgMap.
    /// playerDic must exist before any friend-state event reaches
    /// FriendsManager_UpdatePlayerState_Event.
    /// </summary>
    void Start()
    {
        playerDic = new Dictionary<string, FriendInvideUIItem>();
        __canSetNoDisturb = true;
        system = GameRoot.instance.currentGameState as HomeSystem;
        AddNetEvent();
        GameRoot.instance.gamePlayer.friendsManager.UpdatePlayerState_Event += FriendsManager_UpdatePlayerState_Event;
        // Only sends a state request. Its answer comes back through the event subscribed just
        // above, which ignores it unless the friend tab is open.
        RefreshFriendList();
        // Each OnClick handler acts only if its toggle is already on, so the call before setting
        // isOn does its work only when that toggle starts on.
        switch (type)
        {
            case 1:
                OnClickWord();
                tog_Word.isOn = true;
                break;
            case 2:
                OnClickTroops();
                tog_Troops.isOn = true;
                break;
            case 3:
                OnClickTeam();
                tog_Team.isOn = true;
                break;
            case 4:
                OnClickFriend();
                tog_Friend.isOn = true;
                break;
            default:
                OnClickWord();
                tog_Word.isOn = true;
                break;
        }
        //清空聊天提醒
        system.mainPannel.playerHeadUI.ChatNum = 0;
        system.mainPannel.playerHeadUI.SetChatNum();

        // The prepare-friend object is shown only while the main panel reports isPreparedness.
        if (system.mainPannel.isPreparedness)
        {
            obj_PrepareFriend.SetActive(true);
        }
    }

    void Update()
    {
        // Both timers add Time.deltaTime and reset to 0 when they fire, dropping any overshoot.
        // For example, a frame that brings __timer to 5.02 starts the next 5-second period from
        // zero.
        if (__isStateTime)
        {
            __timer += Time.deltaTime;
            if (__timer >= 5)
            {
                __timer = 0;
                RefreshFriendList();
            }
        }

        if (!__canSetNoDisturb)
        {
            __noDisturbTimer += Time.deltaTime;
            if (__noDisturbTimer >= 1)
            {
                __noDisturbTimer = 0;
                __canSetNoDisturb = true;
            }
        }
    }

    /// <summary>
    /// Every registration here has a matching removal in RemoveNetEvent, which OnDestroy calls.
    /// </summary>
    void AddNetEvent()
    {
        //设置免打扰回应
        system.netMsgMap.RegisterEvent((int)com.storm.message.friend.FriendProtocol.SETTING_DO_NOT_DISTURB_RESPONSE, OnSettingDoNotDisturbResponse);
        //注册收到聊天消息事件
        system.netMsgMap.RegisterEvent((int)com.storm.message.chat.ChatProtocol.CHAT_RESPONSE, OnChatResponse);
        ChatManager.Single.ReceiveChat_Event += Single_ReceiveChat_Event;
        ChatManager.Single.notifyUnionSystem_Handler += Single_notifyUnionSystem_Handler;
    }

    void RemoveNetEvent()
    {
        GameRoot.instance.gamePlayer.friendsManager.UpdatePlayerState_Event -= FriendsManager_UpdatePlayerState_Event;
        //设置免打扰回应
        system.netMsgMap.UnRegisterMessage((int)com.storm.message.friend.FriendProtocol.SETTING_DO_NOT_DISTURB_RESPONSE, OnSettingDoNotDisturbResponse);
        //注销收到聊天消息事件
        system.netMsgMap.UnRegisterMessage((int)com.storm.message.chat.ChatProtocol.CHAT_RESPONSE, OnChatResponse);
        ChatManager.Single.ReceiveChat_Event -= Single_ReceiveChat_Event;
        ChatManager.Single.notifyUnionSystem_Handler -= Single_notifyUnionSystem_Handler;
    }

    #region 请求
    /// <summary>
    /// 请求聊天
    /// </summary>
    /// <param name="content"></param>
    void ChatRequest(string content)
    {
        com.storm.message.chat.ChatRequest info = new com.storm.message.chat.ChatRequest();
        info.content = content;
        // Tabs 1, 2 and 3 map to world, room and union chat. On the friend tab (4) no case
        // matches, and info.type keeps the value the new request object starts with.
        switch (__type)
        {
            case 1:
                info.type = com.storm.message.chat.ChatType.CHAT_TYPE_WORLD;
                break;
            case 2:
                info.type = com.storm.message.chat.ChatType.CHAT_TYPE_ROOM;
                break;
            case 3:
                info.type = com.storm.message.chat.ChatType.CHAT_TYPE_UNION;
                break;
        }
        //发起邀请
        if (InviteType == 1)
        {
            info.type = com.storm.message.chat.ChatType.CHAT_TYPE_WORLD;
        }
        else if (InviteType == 2)
        {
            info.type = com.storm.message.chat.ChatType.CHAT_TYPE_UNION;
        }
        GameRoot.instance.SendData((int)info.cmd, info, true);
    }
    #endregion

    #region 响应
    /// <summary>
    /// 聊天回应
    /// </summary>
    /// <param name="memStream"></param>
    void OnChatResponse(MemoryStream memStream, int length)
    {
        // Runs for every CHAT_RESPONSE while the panel exists. On success, an invite (InviteType 1
        // or 2) switches to the world or team tab so the sender sees the posted card; a plain
        // message (0) leaves the tab as it is. On failure, the localized text for the error code
        // is shown.
        GameRoot.instance.DestroyLoading(false);
        var info = ProtoMsgHeader.GetMsg<com.storm.message.chat.ChatResponse>(memStream, length);
        if (info.state == com.storm.message.ErrorCode.ERROR_NONE)
        {
            if (InviteType == 1)
            {
                OnClickWord();
                tog_Word.isOn = true;
            }
            else if (InviteType == 2)
            {
                OnClickTeam();
                tog_Team.isOn = true;
            }
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)info.state));
        }
    }
    /// <summary>
    /// 免打扰
    /// </summary>
    /// <param name="isNotDisturb"></param>
    void DoNotDisturbRequest(bool isNotDisturb)
    {
        // The request carries the wanted state. The local flag changes only in
        // OnSettingDoNotDisturbResponse.
        com.storm.message.friend.SettingDoNotDisturbRequest Info = new com.storm.message.friend.SettingDoNotDisturbRequest();
        Info.isDoNotDisturb = isNotDisturb;
        GameRoot.instance.SendData((int)Info.cmd, Info, true);
    }

    /// <summary>
    /// 设置免打扰回应
    /// </summary>
    /// <param name="memStream"></param>
    void OnSettingDoNotDisturbResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        var Info = ProtoMsgHeader.GetMsg<com.storm.message.friend.SettingDoNotDisturbResponse>(memStream, length);
        // The local flag is flipped rather than set from the request. This matches because
        // OnClickNoDisturb always asks for the opposite of the current flag. img_Select then
        // mirrors the new value as a checkmark.
        if (Info.state == com.storm.message.ErrorCode.ERROR_NONE)
        {
            GameRoot.instance.gamePlayer.isDoNotDisturb = !GameRoot.instance.gamePlayer.isDoNotDisturb;
            img_Select.gameObject.SetActive(GameRoot.instance.gamePlayer.isDoNotDisturb);
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)Info.state));
        }
    }

    void RefreshFriendList()
    {
        // Asks for fresh states for every friend ID currently in FriendInfoMap; the results arrive
        // through UpdatePlayerState_Event.
        List<string> friendIdList = new List<string>(GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap.Keys);
        GameRoot.instance.gamePlayer.friendsManager.Request_UpdatePlayerState(friendIdList);
    }

    /// <summary>
    /// Works in two passes. First it copies state, time, do-not-disturb and room fields into the
    /// matching FriendInfoMap entries, ignoring IDs that are not in the map. Then it reconciles the
    /// shown list with the map. Example: map {A online, B offline} with playerDic {B} destroys B's
    /// item and creates A's, leaving playerDic {A}.
    /// </summary>
    private void FriendsManager_UpdatePlayerState_Event(List<Friend_StateInfo> StateInfoList)
    {
        if (__type != 4)
            return;
        //更新好友状态
        int infoCount = StateInfoList.Count;
        for (int i = 0; i < infoCount; i++)
        {
            if (GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap.ContainsKey(StateInfoList[i].PlayerID))
            {
                GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap[StateInfoList[i].PlayerID].State = StateInfoList[i].State;
                GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap[StateInfoList[i].PlayerID].Time = StateInfoList[i].Time;
                GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap[StateInfoList[i].PlayerID].DoNotDisturb = StateInfoList[i].IsDoNotDisturb;
                GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap[StateInfoList[i].PlayerID].RoomId = StateInfoList[i].RoomId;
                GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap[StateInfoList[i].PlayerID].RoomNum = StateInfoList[i].RoomNum;
            }
        }

        //显示好友
        Dictionary<string, FriendInfo> friendInfoMap = GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap;
        foreach (KeyValuePair<string, FriendInfo> item in friendInfoMap)
        {
            //如果是离线就删除在线人员列表中的该玩家
            if (item.Value.State == com.storm.message.FriendState.STATE_INFLINE)
            {
                if (playerDic.ContainsKey(item.Key))
                {
                    Destroy(playerDic[item.Key].gameObject);
                    playerDic.Remove(item.Key);
                }
            }
            else
            {
                if (!playerDic.ContainsKey(item.Key))
                {
                    GameObject go = Instantiate(Resources.Load("UI/Chat/FriendInvideUIItem")) as GameObject;
                    go.transform.SetParent(obj_FriendParent.transform, false);
                    FriendInvideUIItem comp = go.GetComponent<FriendInvideUIItem>();
                    comp.Init(item.Key);

                    playerDic.Add(item.Key, comp);
                }
                else
                {
                    // A friend who is still online keeps its existing item and only refreshes it
                    // through ChangeState.
                    playerDic[item.Key].ChangeState();
                }
            }
        }
        // The empty-state text appears only when no online friend is left in the list.
        if (playerDic.Count > 0)
        {
            obj_Null.SetActive(false);
        }
        else
        {
            obj_Null.SetActive(true);
            txt_Null.text = CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_NULL_DES);
        }
    }

    private void OnDestroy()
    {
        // Unregisters from the shared managers first, so they stop calling into this component
        // once it is destroyed. It then clears the head-icon chat counter again, as Start did on
        // opening.
        RemoveNetEvent();

        system.mainPannel.playerHeadUI.ChatNum = 0;
        system.mainPannel.playerHeadUI.SetChatNum();
    }
    #endregion

    #region 显示
    /// <summary>
    /// 显示世界聊天
    /// </summary>
    void __ShowWorldChat()
    {
        // Every chat tab runs the same steps. It stops the previous tab's item coroutine so that
        // coroutine stops adding items, passes both item parents to DestroyInObj, and then starts
        // filling the list one item per frame.
        StopAllCoroutines();
        obj_Friend.SetActive(true);
        obj_Chat.SetActive(true);
        obj_Null.SetActive(false);
        HomeCommMethod.DestroyInObj(obj_ChatParent);
        HomeCommMethod.DestroyInObj(obj_FriendParent);
        StartCoroutine(ShowChatWorldList());
        img_Select.gameObject.SetActive(GameRoot.instance.gamePlayer.isDoNotDisturb);
    }

    /// <summary>
    /// 增量显示玩家发送的聊天
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowChatWorldList()
    {
        List<ChatInfo> WorldChatList = ChatManager.Single.WorldChatList;
        // The count is read once, so only entries present when the tab opened are drawn here.
        // While the tab stays open, ReceiveChat_Event appends later messages.
        int count = WorldChatList.Count;
        for (int i = 0; i < count; i++)
        {
            CreatChatItem(WorldChatList[i]);
            // Yields for one frame per item, spreading the instantiation of a long history over
            // several frames.
            yield return 0;
        }
    }

    /// <summary>
    /// 显示小队聊天
    /// </summary>
    void __ShowTroopsChat()
    {
        StopAllCoroutines();
        obj_Friend.SetActive(true);
        obj_Chat.SetActive(true);
        obj_Null.SetActive(false);
        HomeCommMethod.DestroyInObj(obj_ChatParent);
        HomeCommMethod.DestroyInObj(obj_FriendParent);
        StartCoroutine(ShowTeamChatList());
        img_Select.gameObject.SetActive(GameRoot.instance.gamePlayer.isDoNotDisturb);
    }

    /// <summary>
    /// 增量显示玩家发送的聊天
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowTeamChatList()
    {
        List<ChatInfo> TeamChatList = ChatManager.Single.TeamChatList;
        // Same incremental fill as the world list, taken from ChatManager's team/room list.
        int count = TeamChatList.Count;

        for (int i = 0; i < count; i++)
        {
            CreatChatItem(TeamChatList[i]);
            yield return 0;
        }
    }
    /// <summary>
    /// 显示小组聊天
    /// </summary>
    void __ShowTeamChat()
    {
        StopAllCoroutines();
        obj_Friend.SetActive(true);
        obj_Chat.SetActive(true);
        obj_Null.SetActive(false);
        HomeCommMethod.DestroyInObj(obj_ChatParent);
        HomeCommMethod.DestroyInObj(obj_FriendParent);
        StartCoroutine(ShowTeamSysList());
        img_Select.gameObject.SetActive(GameRoot.instance.gamePlayer.isDoNotDisturb);
    }

    IEnumerator ShowTeamSysList()
    {
        // This list holds UnionSystemInfo objects of several generic types; CreatTeamSysItem picks
        // a prefab by their runtime type.
        System.Collections.ArrayList unionSystemInfos = ChatManager.Single.unionSystemInfos;
        int count = unionSystemInfos.Count;
        for (int i = 0; i < count; i++)
        {
            CreatTeamSysItem(unionSystemInfos[i]);
            yield return 0;
        }
    }
    /// <summary>
    /// 显示在线好友
    /// </summary>
    void __ShowOnlineFriends()
    {
        // Cleared before the parents are emptied. Without this, the dictionary would keep items
        // destroyed here, and the Add below would throw on a key already present.
        playerDic.Clear();

        obj_Friend.SetActive(true);
        obj_Chat.SetActive(false);
        obj_Null.SetActive(false);
        HomeCommMethod.DestroyInObj(obj_ChatParent);
        HomeCommMethod.DestroyInObj(obj_FriendParent);

        //显示好友
        Dictionary<string, FriendInfo> friendInfoMap = GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap;
        // The empty notice is reached three ways: a null map, an empty map, or a map whose friends
        // are all offline. img_Select is refreshed only when the map has entries.
        if (friendInfoMap != null)
        {
            if (friendInfoMap.Count > 0)
            {
                foreach (KeyValuePair<string, FriendInfo> item in friendInfoMap)
                {
                    //如果是离线就不刷新
                    if (item.Value.State == com.storm.message.FriendState.STATE_INFLINE)
                    {
                        continue;
                    }
                    GameObject go = Instantiate(Resources.Load("UI/Chat/FriendInvideUIItem")) as GameObject;
                    go.transform.SetParent(obj_FriendParent.transform, false);
                    FriendInvideUIItem comp = go.GetComponent<FriendInvideUIItem>();
                    comp.Init(item.Key);

                    playerDic.Add(item.Key, comp);
                }

                if (playerDic.Count <= 0)
                {
                    Debug.Log("没有在线好友");
                    obj_Null.SetActive(true);
                    txt_Null.text = CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_NULL_DES);
                }
                img_Select.gameObject.SetActive(GameRoot.instance.gamePlayer.isDoNotDisturb);
            }
            else
            {
                obj_Null.SetActive(true);
                txt_Null.text = CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_NULL_DES);
            }
        }
        else
        {
            obj_Null.SetActive(true);
            txt_Null.text = CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_NULL_DES);
        }

    }

    void CreatChatItem(ChatInfo chatInfo)
    {
        // Chooses one of five prefabs. Any nonzero InformType makes a system notice. Otherwise the
        // sender ID decides between an own and an other-player bubble, and isInvite decides
        // between a team-invite card and a plain message.
        if (chatInfo.InformType != 0)
        {
            GameObject go = Instantiate(Resources.Load("UI/Chat/ChatSystemUIItem")) as GameObject;
            go.transform.SetParent(obj_ChatParent.transform, false);
            ChatSystemUIItem comp = go.GetComponent<ChatSystemUIItem>();
            comp.Init(chatInfo);
        }
        else
        {
            if (chatInfo.PlayerID == GameRoot.instance.gamePlayer.playerId)
            {
                if (chatInfo.isInvite)
                {
                    GameObject go = Instantiate(Resources.Load("UI/Chat/FormTeamMyUIItem")) as GameObject;
                    go.transform.SetParent(obj_ChatParent.transform, false);
                    FormTeamMyUIItem comp = go.GetComponent<FormTeamMyUIItem>();
                    comp.Init(chatInfo);
                }
                else
                {
                    GameObject go = Instantiate(Resources.Load("UI/Chat/ChatOneselfUIItem")) as GameObject;
                    go.transform.SetParent(obj_ChatParent.transform, false);
                    ChatOneselfUIItem comp = go.GetComponent<ChatOneselfUIItem>();
                    comp.Init(chatInfo);
                }
            }
            else
            {
                if (chatInfo.isInvite)
                {
                    GameObject go = Instantiate(Resources.Load("UI/Chat/FormTeamElseUIItem")) as GameObject;
                    go.transform.SetParent(obj_ChatParent.transform, false);
                    FormTeamElseUIItem comp = go.GetComponent<FormTeamElseUIItem>();
                    comp.Init(chatInfo);
                }
                else
                {
                    GameObject go = Instantiate(Resources.Load("UI/Chat/ChatElsePlayerUIItem")) as GameObject;
                    go.transform.SetParent(obj_ChatParent.transform, false);
                    ChatElsePlayerUIItem comp = go.GetComponent<ChatElsePlayerUIItem>();
                    comp.Init(chatInfo);
                }
            }
        }

    }

    void CreatTeamSysItem(object unionSystemInfo)
    {
        // Dispatches on the runtime generic type by trying as-casts. Add-member notices get their
        // own item, and union chat entries are rebuilt as ChatInfo and sent through CreatChatItem.
        // Anything else falls through to the generic system item.
        var addSysInfo = unionSystemInfo as UnionSystemInfo<UnionAddSystemMsg>;
        var sysInfo = unionSystemInfo as UnionSystemInfo<UnionSystemMsg>;
        var exitInfo = unionSystemInfo as UnionSystemInfo<UnionExitSystemMsg>;
        var chatInfo = unionSystemInfo as UnionSystemInfo<UnionChatSystemMsg>;
        //添加消息
        if (addSysInfo != null)
        {
            GameObject go = Instantiate(Resources.Load("UI/Chat/TeamAddSysUIItem")) as GameObject;
            go.transform.SetParent(obj_ChatParent.transform, false);
            TeamAddSysUIItem comp = go.GetComponent<TeamAddSysUIItem>();
            comp.Init(unionSystemInfo);
        }
        else if (chatInfo != null)
        {
            UnionChatSystemMsg chat = chatInfo.sysMsg;

            ChatInfo Info = null;
            // An invite built by OnClickInviteWorld or OnClickInviteTeam looks like
            // "<!-->120|2|5|<-->". Removing both markers leaves "120|2|5|", and Split gives
            // ["120","2","5",""]. The first three fields parse to Cup 120, TeamNum 2 and ModeId 5,
            // while Content keeps the original marked string.
            if (chat.content.Contains("<!-->") && chat.content.Contains("<-->"))
            {
                string Oldtxt = null;
                Oldtxt = chat.content.Replace("<!-->", "");
                Oldtxt = Oldtxt.Replace("<-->", "");

                string[] contents = Oldtxt.Split('|');
                int cup, teamNum, modeId;
                if (contents.Length >= 3 && int.TryParse(contents[0], out cup) && int.TryParse(contents[1], out teamNum) && int.TryParse(contents[2], out modeId))
                {
                    // initialTime is stamped with DateTime.UtcNow when the item is built here, not
                    // with a time carried by the message.
                    Info = new ChatInfo
                    {
                        type = com.storm.message.chat.ChatType.CHAT_TYPE_UNION,
                        PlayerID = chat.playerId,
                        Name = chat.playerName,
                        Content = chat.content,
                        HeadIcon = chat.playerHead,
                        Cup = cup,
                        TeamNum = teamNum,
                        ModeId = modeId,
                        isInvite = true,
                        initialTime = DateTime.UtcNow,
                    };
                }
            }
            //不是邀请(或邀请的三项不全是数字)按普通消息
            if (Info == null)
            {
                Info = new ChatInfo
                {
                    type = com.storm.message.chat.ChatType.CHAT_TYPE_UNION,
                    PlayerID = chat.playerId,
                    Name = chat.playerName,
                    Content = chat.content,
                    HeadIcon = chat.playerHead,
                    isInvite = false,
                    initialTime = DateTime.UtcNow,
                };
            }

            CreatChatItem(Info);
        }
        else
        {
            GameObject go = Instantiate(Resources.Load("UI/Chat/ChatSystemUIItem")) as GameObject;
            go.transform.SetParent(obj_ChatParent.transform, false);
            ChatSystemUIItem comp = go.GetComponent<ChatSystemUIItem>();
            comp.Init(unionSystemInfo);
        }
    }
    #endregion

    #region 点击事件
    /// <summary>
    /// 点击世界聊天
    /// </summary>
    public void OnClickWord()
    {
        if (tog_Word.isOn)
        {
            // The same-tab guard keeps a repeated toggle event from rebuilding the list. Leaving
            // the friend tab also turns off the 5-second friend polling.
            if (__type == 1)
                return;
            __type = 1;
            __ShowWorldChat();
            __isStateTime = false;
        }
    }

    /// <summary>
    /// 点击小队聊天
    /// </summary>
    public void OnClickTroops()
    {
        if (tog_Troops.isOn)
        {
            if (__type == 2)
                return;
            __type = 2;
            // Troops chat is listed only when GetPlayerNum returns more than 1. Otherwise both
            // panels are hidden and the not-in-team notice is shown, although __type still becomes
            // 2.
            int playerNum = system.mainPannel.GetPlayerNum();
            if (playerNum > 1)
            {
                __ShowTroopsChat();
            }
            else
            {
                obj_Friend.SetActive(false);
                obj_Chat.SetActive(false);
                obj_Null.SetActive(true);
                txt_Null.text = CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatTYPE_NOT_TEAM_DES);
            }
            __isStateTime = false;
        }
    }

    /// <summary>
    /// 点击小组聊天
    /// </summary>
    public void OnClickTeam()
    {
        if (tog_Team.isOn)
        {
            if (__type == 3)
                return;
            __type = 3;
            // A null or empty unionId means there is no union, so the tab shows its no-team notice
            // instead of the union feed.
            if (string.IsNullOrEmpty(GameRoot.instance.gamePlayer.unionId))
            {
                obj_Friend.SetActive(false);
                obj_Chat.SetActive(false);
                obj_Null.SetActive(true);
                txt_Null.text = CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_NULL_Dialogue_Team_DES);
            }
            else
            {
                __ShowTeamChat();
            }
            __isStateTime = false;
        }

    }

    /// <summary>
    /// 点击在线好友
    /// </summary>
    public void OnClickFriend()
    {
        if (tog_Friend.isOn)
        {
            if (__type == 4)
                return;
            __type = 4;
            __ShowOnlineFriends();
            // Only the friend tab turns on the periodic state refresh in Update.
            __isStateTime = true;
        }
    }

    /// <summary>
    /// 点击设置免打扰
    /// </summary>
    public void OnClickNoDisturb()
    {
        // Allows at most one request per second. The requested value is the opposite of the
        // current flag, and the flag itself changes only when a successful response arrives.
        if (__canSetNoDisturb)
        {
            __canSetNoDisturb = false;
            DoNotDisturbRequest(!GameRoot.instance.gamePlayer.isDoNotDisturb);
        }
        else
        {
            Debug.Log("不可频繁操作");
        }
    }
    /// <summary>
    /// 点击游戏即将开始好友
    /// </summary>
    public void OnClickPrepare()
    {
        MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)com.storm.message.friend.Friend_Desc.Friend_PLAYER_IS_IN_ROOM));
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClickClose()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 点击发送聊天需求
    /// </summary>
    public void OnClickSend()
    {
        if (!string.IsNullOrEmpty(inp_Chat.text))
        {
            // Empty input sends nothing. A plain send resets InviteType to 0, so ChatRequest uses
            // the open tab's chat type and OnChatResponse does not switch tabs.
            InviteType = 0;
            //邀请类型为0

            ChatRequest(inp_Chat.text);
        }
    }
    /// <summary>
    /// 点击邀请世界好友
    /// </summary>
    public void OnClickInviteWorld()
    {
        // InviteType is set before the leader check, so it stays 1 even when the player is not
        // leader and no request is sent.
        InviteType = 1;
        //判断自己是否是队长
        if (GameRoot.instance.gamePlayer.roomMsgInfo.leaderId != GameRoot.instance.gamePlayer.playerId)
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_TROOPS_LEADER_INVITE));
        }
        else
        {
            // Indexing HeroMap requires the current heroId to be present. The cup, room player
            // count and war mode are packed into the marker format that CreatTeamSysItem parses
            // back.
            int heroCup = GameRoot.instance.gamePlayer.heroManager.HeroMap[GameRoot.instance.gamePlayer.heroId].cup;
            int peopleAmount = system.mainPannel.GetPlayerNum();
            var roomMshInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
            string modeId = roomMshInfo.warModeId;
            string info = string.Format("<!-->{0}|{1}|{2}|<-->", heroCup, peopleAmount, modeId);
            ChatRequest(info);
        }
    }
    /// <summary>
    /// 点击邀请组队好友
    /// </summary>
    public void OnClickInviteTeam()
    {
        // Same as the world invite, except that InviteType 2 makes ChatRequest post to union chat
        // and sends the player to the team tab on success.
        InviteType = 2;
        //判断自己是否是队长
        if (GameRoot.instance.gamePlayer.roomMsgInfo.leaderId != GameRoot.instance.gamePlayer.playerId)
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)com.storm.message.chat.ChatType_Desc.ChatType_TROOPS_LEADER_INVITE));
        }
        else
        {
            int heroCup = GameRoot.instance.gamePlayer.heroManager.HeroMap[GameRoot.instance.gamePlayer.heroId].cup;
            int peopleAmount = system.mainPannel.GetPlayerNum();
            var roomMshInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
            string modeId = roomMshInfo.warModeId;
            string info = string.Format("<!-->{0}|{1}|{2}|<-->", heroCup, peopleAmount, modeId);
            ChatRequest(info);
        }
    }
    #endregion

    #region 代理
    /// <summary>
    /// 接收聊天信息
    /// </summary>
    /// <param name="Info"></param>
    private void Single_ReceiveChat_Event(ChatInfo Info)
    {
        // Live messages are appended only on the world (1) and troops (2) tabs, and only when the
        // message's channel matches the tab. Union traffic arrives through
        // notifyUnionSystem_Handler, and the friend tab ignores this event.
        switch (__type)
        {
            case 1:
                if (Info.type == com.storm.message.chat.ChatType.CHAT_TYPE_WORLD)
                {
                    CreatChatItem(Info);
                }
                break;
            case 2:
                if (Info.type == com.storm.message.chat.ChatType.CHAT_TYPE_ROOM)
                {
                    CreatChatItem(Info);
                }
                break;
        }
    }

    void Single_notifyUnionSystem_Handler(System.Collections.ArrayList unionInfosNew)
    {
        // New union entries are appended only while the team tab is open, in the order the batch
        // lists them.
        if (__type == 3)
        {
            foreach (var unionSystemInfo in unionInfosNew)
            {
                CreatTeamSysItem(unionSystemInfo);
            }
        }
    }
    #endregion
}
