/*
 * Sends condition values: cmd defaults to 30071 and infos holds ConditionMsgInfo id and value
 * pairs, in a list created empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ComplicatedConditionInfoRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30071;
        [ProtoMember(2)] public List<ConditionMsgInfo> infos = new List<ConditionMsgInfo>();
    }
}
