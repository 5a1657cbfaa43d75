/*
 * Login reply holding the player's starting state in one message: profile fields, currencies,
 * heroes, union membership, unread mail count, guide step, friend list and room. Lists are created
 * empty and serverTime is a long. roomInfo stays null when no room is sent.
 */
using System.Collections.Generic;
using com.storm.message.player;
using ProtoBuf;

namespace com.storm.message.general
{
    [ProtoContract]
    public class LoginResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public string playerId;
        [ProtoMember(3)] public string userId;
        [ProtoMember(4)] public string roleName;
        [ProtoMember(5)] public int level;
        [ProtoMember(6)] public int exp;
        [ProtoMember(7)] public string heroId;
        [ProtoMember(8)] public int cup;
        [ProtoMember(9)] public string head;
        [ProtoMember(10)] public long serverTime;
        [ProtoMember(11)] public int gold;
        [ProtoMember(12)] public int diamond;
        [ProtoMember(13)] public List<string> headList = new List<string>();
        [ProtoMember(14)] public string unionId;
        [ProtoMember(15)] public int unionTitle;
        /// <summary>
        /// Unread mails.
        /// </summary>
        [ProtoMember(16)] public int mailNum;
        [ProtoMember(17)] public int guideId;
        /// <summary>
        /// Tags skip 18 and 19; a field arriving with either number is held by Extensible rather
        /// than dropped.
        /// </summary>
        [ProtoMember(20)] public List<HeroMsgData> heroes = new List<HeroMsgData>();
        [ProtoMember(21)] public string inviteCode;
        [ProtoMember(22)] public bool intimacyInvite;
        [ProtoMember(23)] public List<MyWayMsgInfo> myWayList = new List<MyWayMsgInfo>();
        [ProtoMember(24)] public int unionMaxNum;
        /// <summary>
        /// Tags 25 to 29 are likewise unassigned in this class.
        /// </summary>
        [ProtoMember(30)] public bool isDoNotDisturb;
        [ProtoMember(31)] public RoomMsgInfo roomInfo;
        /// <summary>
        /// Written with the full namespace because only com.storm.message.player is imported.
        /// </summary>
        [ProtoMember(32)] public List<com.storm.message.friend.PlayerFriendMsgInfo> friendInfos = new List<com.storm.message.friend.PlayerFriendMsgInfo>();
    }
}
