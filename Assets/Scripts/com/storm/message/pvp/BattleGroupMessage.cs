/*
 * A group's MemberMsgInfo list, created empty; NotifyWarInfoResponse holds two of these.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class BattleGroupMessage : Extensible
    {
        [ProtoMember(1)] public List<MemberMsgInfo> memberInfos = new List<MemberMsgInfo>();
    }
}
