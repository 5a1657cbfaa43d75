/*
 * Logic-layer delegate types for shop, friend, skill item and head icon events, plus the entry
 * points from which chat can be opened.
 */
using System.Collections.Generic;
using com.storm.message.friend;

namespace Logic
{
    public delegate void AddItemSkill_EventHandler(SkillItemInfo info);

    public enum ChatEntranceEnum
    {
        EntranceMainUI = 0,
        EntranceTeamRoom = 1,
        EntranceFriend = 2,
    }

    public delegate void CreateAllShop_EventHandler();

    /// <summary>
    /// Carries two lists of the same type: the main friend entries and the recommended entries.
    /// </summary>
    public delegate void List_EventHandler(List<AddFriendMsgInfo> Info, List<AddFriendMsgInfo> recommendInfo);

    public delegate void List_EventSearchFriend(List<AddFriendMsgInfo> Info);

    public delegate void MysteryShopInfo_EventHandler(int Time);

    public delegate void PayDiamond_EventHandler(int ID);

    public delegate void PayGold_EventHandler(int ID);

    public delegate void PayMysteryShop_EventHandler(int state, Shop_MyStery Info);

    /// <summary>
    /// Passes the plan id together with the old and the new item skill id.
    /// </summary>
    public delegate void Plan_AddItemSkill_EventHandler(string ItemSkillPlanID, string OldItemSkillID, string NewItemSkillID);

    public delegate void Plan_UpdateItemSkill_EventHandler(string PlanID, string GroupID, int index);

    public delegate void RemoveItemSkill_EventHandler(string Key);

    public delegate void SkillUpLevel_EventHandler(int state);

    public delegate void UpdateHeadIcon_EventHandler();

    public delegate void UpdateItemSkill_EventHandler(string Key);

    public delegate void UpdateState_EventHandler(List<Friend_StateInfo> StateInfoList);
}
