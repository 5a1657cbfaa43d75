/*
 * Protobuf-net message for a room: room, leader and war mode ids, plus the members as
 * MemberMsgInfo entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message
{
    [ProtoContract]
    public class RoomMsgInfo : Extensible
    {
        [ProtoMember(1)] public string roomId;
        [ProtoMember(2)] public string leaderId;
        [ProtoMember(3)] public string warModeId;
        [ProtoMember(4)] public List<MemberMsgInfo> playerInfos = new List<MemberMsgInfo>();
    }
}
