/*
 * Friend and union message types with no fields of their own, plus the UnionSysMsgType enum. Each
 * class still derives from Extensible, so any fields read into it are kept and written back out
 * when the object is serialized again. A ProtoMember added later must use the field number already
 * carried on the wire for that value, or the stored unknown field and the new member will not line
 * up.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract] public class AddFriendListRequest : Extensible { }
    [ProtoContract] public class AddFriendListResponse : Extensible { }
    [ProtoContract] public class AddUnionRequest : Extensible { }
    [ProtoContract] public class AddUnionResponse : Extensible { }
    [ProtoContract] public class FeedbackAddFriendRequest : Extensible { }
    [ProtoContract] public class FeedbackAddFriendResponse : Extensible { }
    [ProtoContract] public class FindUnionRequest : Extensible { }
    [ProtoContract] public class FindUnionResponse : Extensible { }
    [ProtoContract] public class GiveFriendGoldRequest : Extensible { }
    [ProtoContract] public class GiveFriendGoldResponse : Extensible { }
    [ProtoContract] public class ModifyUnionTitleRequest : Extensible { }
    [ProtoContract] public class ModifyUnionTitleResponse : Extensible { }
    [ProtoContract] public class PlayerFriendListRequest : Extensible { }
    [ProtoContract] public class PlayerFriendListResponse : Extensible { }
    [ProtoContract] public class RecommendUnionListRequest : Extensible { }
    [ProtoContract] public class RecommendUnionListResponse : Extensible { }
    [ProtoContract] public class RemoveFeedbackFriendRequest : Extensible { }
    [ProtoContract] public class RemoveFeedbackFriendResponse : Extensible { }
    [ProtoContract] public class ShieldAddListRequest : Extensible { }
    [ProtoContract] public class ShieldAddListResponse : Extensible { }
    [ProtoContract] public class UnionExitRequest : Extensible { }
    [ProtoContract] public class UnionExitResponse : Extensible { }
    [ProtoContract] public class UnionKickRequest : Extensible { }
    [ProtoContract] public class UnionKickResponse : Extensible { }
    /// <summary>
    /// UnionMemberMsgInfo is a record type rather than a request or reply, yet it is equally
    /// without fields.
    /// </summary>
    [ProtoContract] public class UnionMemberMsgInfo : Extensible { }
    /// <summary>
    /// SYSTEM is 0, so a UnionSysMsgType value that is never set reads as SYSTEM.
    /// </summary>
    public enum UnionSysMsgType { SYSTEM = 0, ADD = 1, EXIT = 2, CHAT = 3 }
}
