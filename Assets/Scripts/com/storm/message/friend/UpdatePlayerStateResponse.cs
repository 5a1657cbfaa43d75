/*
 * State reply: an ErrorCode state plus PlayerStateMsgInfo entries, in a list created empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UpdatePlayerStateResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public List<PlayerStateMsgInfo> stateInfos = new List<PlayerStateMsgInfo>();
    }
}
