using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class PlayerFriendListResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public List<PlayerFriendMsgInfo> friendInfos = new List<PlayerFriendMsgInfo>();
    }
}
